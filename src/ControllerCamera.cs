/*
 * Runs a screenshot feature for a UI panel. The photo button slides the surrounding UI aside and
 * shows Cancel and OK. OK hides those options, captures the screen to a PNG in persistent storage
 * and flashes a white mask. It then reloads that file as a texture and pops it up in a photo
 * layer. Sure closes the layer and slides everything back, while a toggle reveals three share
 * buttons that pass the saved path to ControllerSharePhotos. Capture, load and share all depend on
 * photoPath, which SaveImage sets, so the capture relies on timed callbacks running in order.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class ControllerCamera : MonoBehaviour
{
  private Button buttonPhotograph;
  private Button buttonCancel;
  private Button buttonOk;
  private Button buttonSure;
  private Toggle toggleShare;

  private Transform transformborder;
  private Transform transformTitle;
  private Transform transformExit;
  private Transform transformTask;
  private Transform transformPrepare;
  private Transform transformPlayer;

  private Transform transformPhotograph;
  private Transform transformOptions;
  private Transform transformCancel;
  private Transform transformOk;

  private Transform transformLayerPhoto;
  private float xPositionPlayer;

  private Image imageMask;
  private Image imagePhoto;

  private Texture2D texturePhoto;
  private Texture2D image;

  private string photoPath = String.Empty;
  private string photoName = String.Empty;

  private ControllerSharePhotos controllerSharePhotos;
  private Button buttonQQ;
  private Button buttonWeChat;
  private Button buttonMoment;

  private void Start()
  {
    // One screen-sized RGB texture without mipmaps is made once and reused as the read-back buffer
    // for every capture.
    image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

    buttonPhotograph = transform.FindChild("Photo").GetComponent<Button>();
    buttonPhotograph.onClick.AddListener(PrepareTakeAPicture);

    buttonCancel = transform.FindChild("Options/ButtonCancel").GetComponent<Button>();
    buttonCancel.onClick.AddListener(CancelTakeAPicture);

    buttonOk = transform.FindChild("Options/ButtonOK").GetComponent<Button>();
    buttonOk.onClick.AddListener(TakeAPicture);

    buttonSure = transform.parent.FindChild("LayerPhoto/ButtonSure").GetComponent<Button>();
    buttonSure.onClick.AddListener(EndTakeAPicture);

    toggleShare = transform.parent.FindChild("LayerPhoto/ToggleShare").GetComponent<Toggle>();
    toggleShare.onValueChanged.AddListener(DisplaySharePanel);

    controllerSharePhotos = transform.parent.GetComponent<ControllerSharePhotos>();

    transformborder = transform.FindChild("Border").GetComponent<Transform>();
    transformTitle = transform.FindChild("Title").GetComponent<Transform>();
    transformExit = transform.FindChild("Exit").GetComponent<Transform>();
    transformTask = transform.FindChild("Task").GetComponent<Transform>();
    transformPrepare = transform.FindChild("Button").GetComponent<Transform>();

    transformPlayer = transform.parent.FindChild("Woman").GetComponent<Transform>();

    transformPhotograph = transform.FindChild("Photo").GetComponent<Transform>();
    transformOptions = transform.FindChild("Options").GetComponent<Transform>();
    transformCancel = transform.FindChild("Options/ButtonCancel").GetComponent<Transform>();
    transformOk = transform.FindChild("Options/ButtonOK").GetComponent<Transform>();

    transformLayerPhoto = transform.parent.FindChild("LayerPhoto").GetComponent<Transform>();
    imageMask = transform.parent.FindChild("ImageMask").GetComponent<Image>();
    imagePhoto = transform.parent.FindChild("LayerPhoto/ImagePhoto").GetComponent<Image>();
    // Keeps the preview at the screen's aspect ratio for its current height; e.g. a 600 high image
    // on a 1920x1080 screen becomes 600*1920/1080 ≈ 1066.7 wide.
    imagePhoto.rectTransform.sizeDelta = new Vector2(imagePhoto.rectTransform.rect.height * Screen.width / Screen.height, imagePhoto.rectTransform.rect.height);

    buttonQQ = transform.parent.FindChild("LayerPhoto/ToggleShare/ButtonQQ").GetComponent<Button>();
    buttonQQ.onClick.AddListener(ShareToQQ);

    buttonWeChat = transform.parent.FindChild("LayerPhoto/ToggleShare/ButtonWeChat").GetComponent<Button>();
    buttonWeChat.onClick.AddListener(ShareToWeChat);

    buttonMoment = transform.parent.FindChild("LayerPhoto/ToggleShare/ButtonMoment").GetComponent<Button>();
    buttonMoment.onClick.AddListener(ShareToWeChatMoments);
  }

  private void ShareToQQ()
  {
    // Each share handler passes the path set by the latest SaveImage run.
    controllerSharePhotos.ShareToQQ(photoPath);
  }

  private void ShareToWeChat()
  {
    controllerSharePhotos.ShareToWeChat(photoPath);
  }

  private void ShareToWeChatMoments()
  {
    controllerSharePhotos.ShareToWeChatMoments(photoPath);
  }

  /// <summary>
  /// Ignores its argument and reads toggleShare.isOn. Showing starts each button at scale 0.1,
  /// activates it and grows it to 1 in 0.1 s. Hiding shrinks each button and deactivates it only
  /// when its tween completes.
  /// </summary>
  private void DisplaySharePanel(bool arg0)
  {
    if (toggleShare.isOn)
    {
      buttonQQ.transform.localScale = new Vector3(0.1f, 0.1f, 1);
      buttonQQ.gameObject.SetActive(true);
      buttonQQ.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutBack);

      buttonWeChat.transform.localScale = new Vector3(0.1f, 0.1f, 1);
      buttonWeChat.gameObject.SetActive(true);
      buttonWeChat.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutBack);

      buttonMoment.transform.localScale = new Vector3(0.1f, 0.1f, 1);
      buttonMoment.gameObject.SetActive(true);
      buttonMoment.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutBack);
    }
    else
    {
      buttonQQ.transform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.1f).SetEase(Ease.InBack).OnComplete(() => { buttonQQ.gameObject.SetActive(false); });
      buttonWeChat.transform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.1f).SetEase(Ease.InBack).OnComplete(() => { buttonWeChat.gameObject.SetActive(false); });
      buttonMoment.transform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.1f).SetEase(Ease.OutBack).OnComplete(() => { buttonMoment.gameObject.SetActive(false); });
    }
  }

  /// <summary>
  /// The capture chain hangs off the Cancel button's shrink tween, so the options are hidden before
  /// the frame is grabbed and stay out of the photo; OK shrinks alongside it.
  /// </summary>
  private void TakeAPicture()
  {
    transformCancel.DOScale(new Vector3(0.1f, 0.1f, 1), 0.1f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() =>
    {
      transformOptions.gameObject.SetActive(false);

      StartCoroutine(SaveImage());

      // Delayed so that SaveImage, which finishes at the end of the current frame, has set
      // photoPath and written the file before WhiteFlash reads it.
      Invoke("WhiteFlash", 0.2f);
    });
    transformOk.DOScale(new Vector3(0.1f, 0.1f, 1), 0.1f).SetUpdate(true).SetEase(Ease.InBack);
  }

  private void WhiteFlash()
  {
    // Loading starts with the flash, and SetSprite runs after the 0.2 s fade in and 0.2 s fade
    // out, using whatever texturePhoto holds at that moment.
    StartCoroutine(WaitLoad(photoPath));

    imageMask.material.DOFade(1, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
    {
      imageMask.material.DOFade(0, 0.2f).SetEase(Ease.InCubic).OnComplete(() => { SetSprite(); });
    });
  }

  private IEnumerator SaveImage()
  {
    // ReadPixels needs the frame fully rendered, so the capture waits for the end of the frame.
    yield return new WaitForEndOfFrame();

    // The name is a timestamp to the second, so two captures within one second share a path and
    // the later write replaces the earlier file.
    photoName = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
    photoPath = Application.persistentDataPath + "/" + photoName + ".png";
    Debug.Log(photoPath);
    // Copies the whole screen from the bottom-left corner into the reused buffer; Apply uploads it
    // before it is encoded and written synchronously.
    image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
    image.Apply();
    byte[] imageBytes = image.EncodeToPNG();
    System.IO.File.WriteAllBytes(photoPath, imageBytes);
  }

  private void SetSprite()
  {
    transformLayerPhoto.gameObject.SetActive(true);
    // The sprite covers a Screen.width by Screen.height rect with a centred pivot, matching the
    // size the PNG was captured at.
    Sprite sprite = Sprite.Create(texturePhoto, new Rect(0, 0, Screen.width, Screen.height), Vector2.one / 2);
    imagePhoto.sprite = sprite;
    transformLayerPhoto.localScale = new Vector3(0.1f, 0.1f, 1);
    transformLayerPhoto.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutBack);
  }

  IEnumerator WaitLoad(string fileName)
  {
    string path = string.Empty;
    if (Application.platform == RuntimePlatform.Android)
    {
      path = "file://" + fileName;
    }
    else if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
      path = "file://" + fileName;
    }
    else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
    {
      path = "file:///" + fileName;
    }

    var wwwTexture = new WWW(path);
    yield return wwwTexture;
    // The photo before this one has left the screen, so its sprite and texture go.
    if (texturePhoto != null)
    {
      Destroy(imagePhoto.sprite);
      Destroy(texturePhoto);
    }
    // The loaded texture is kept for SetSprite, and the WWW object is disposed once its texture
    // has been taken.
    texturePhoto = wwwTexture.texture;
    wwwTexture.Dispose();
  }


  private void PrepareTakeAPicture()
  {
    PrepareOperation();
  }

  private void CancelTakeAPicture()
  {
    ReversePrepareOperation();
  }

  private void EndTakeAPicture()
  {
    // Switching the toggle off fires onValueChanged, so DisplaySharePanel hides the share buttons
    // along with the layer.
    toggleShare.isOn = false;
    transformLayerPhoto.DOScale(new Vector3(0.1f, 0.1f, 1), 0.15f).SetEase(Ease.InBack).OnComplete(() =>
    {
      transformLayerPhoto.gameObject.SetActive(false);
      transformLayerPhoto.localScale = new Vector3(1, 1, 1);
      // The scene is restored only after the layer has shrunk away, so the two animations do not
      // overlap.
      ReversePrepareOperation();
    });
  }

  /// <summary>
  /// Moves are relative to current positions, so each offset must be undone by
  /// ReversePrepareOperation. The border moves right 280, exit, title and task move left 341, and
  /// the prepare button moves down 341.
  /// </summary>
  private void PrepareOperation()
  {
    // Stays disabled until the border tween ends, so a second press cannot stack another relative
    // move on one still running.
    buttonPhotograph.enabled = false;

    transformborder.localRotation = Quaternion.identity;
    transformborder.DOLocalMoveX(transformborder.localPosition.x + 280f, 0.25f, false).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() => { buttonPhotograph.enabled = true; });

    // SetUpdate(true) runs these tweens on unscaled time, so they still play when Time.timeScale
    // is zero.
    transformExit.DOLocalMoveX(transformExit.localPosition.x - 341f, 0.25f, false).SetUpdate(true).SetEase(Ease.InBack);
    transformTitle.DOLocalMoveX(transformTitle.localPosition.x - 341f, 0.25f, false).SetUpdate(true).SetEase(Ease.InBack);
    transformTask.DOLocalMoveX(transformTask.localPosition.x - 341f, 0.25f, false).SetUpdate(true).SetEase(Ease.InBack);
    transformPrepare.DOLocalMoveY(transformPrepare.localPosition.y - 341f, 0.25f, false).SetUpdate(true).SetEase(Ease.InBack);

    // Saved so that ReversePrepareOperation can return the player to this x after centring it at
    // 0.
    xPositionPlayer = transformPlayer.localPosition.x;
    transformPlayer.DOLocalMoveX(0f, 0.25f, false).SetUpdate(true).SetEase(Ease.Linear);

    // Once the photo button has shrunk away, Cancel and OK are reset to scale 0.1 and popped up to
    // full size.
    transformPhotograph.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() =>
    {
      transformPhotograph.gameObject.SetActive(false);

      transformCancel.localScale = new Vector3(0.1f, 0.1f, 1);
      transformOptions.gameObject.SetActive(true);
      transformCancel.DOScale(new Vector3(1, 1, 1), 0.1f).SetUpdate(true).SetEase(Ease.OutBack);

      transformOk.localScale = new Vector3(0.1f, 0.1f, 1);
      transformOk.DOScale(new Vector3(1, 1, 1), 0.1f).SetUpdate(true).SetEase(Ease.OutBack);
    });
  }

  /// <summary>
  /// Cancel and OK shrink together. Only after Cancel finishes does everything slide back by
  /// PrepareOperation's amounts, and the photo button regrows and is re-enabled when the border
  /// arrives.
  /// </summary>
  private void ReversePrepareOperation()
  {
    buttonPhotograph.enabled = false;

    transformCancel.DOScale(new Vector3(0.1f, 0.1f, 1), 0.1f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() =>
    {
      transformOptions.gameObject.SetActive(false);

      transformborder.localRotation = Quaternion.identity;
      transformborder.DOLocalMoveX(transformborder.localPosition.x - 280f, 0.25f, false).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => { buttonPhotograph.enabled = true; });

      transformExit.DOLocalMoveX(transformExit.localPosition.x + 341f, 0.25f, false).SetUpdate(true).SetEase(Ease.OutBack);
      transformTitle.DOLocalMoveX(transformTitle.localPosition.x + 341f, 0.25f, false).SetUpdate(true).SetEase(Ease.OutBack);
      transformTask.DOLocalMoveX(transformTask.localPosition.x + 341f, 0.25f, false).SetUpdate(true).SetEase(Ease.OutBack);
      transformPrepare.DOLocalMoveY(transformPrepare.localPosition.y + 341f, 0.25f, false).SetUpdate(true).SetEase(Ease.OutBack);
      transformPlayer.DOLocalMoveX(xPositionPlayer, 0.25f, false).SetUpdate(true).SetEase(Ease.Linear);

      transformPhotograph.gameObject.SetActive(true);
      transformPhotograph.DOScale(new Vector3(1, 1, 1), 0.25f).SetUpdate(true).SetEase(Ease.OutBack);
    });
    transformOk.DOScale(new Vector3(0.1f, 0.1f, 1), 0.1f).SetUpdate(true).SetEase(Ease.InBack);
  }
}
