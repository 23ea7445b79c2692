/*
 * Gathers the player figure's outfit pieces at Start, grades the worn pieces against the selected
 * chapter's match list, and restores a default look on reset. Start fills twelve slot lists from
 * the direct children of fixed containers under ToyLayer_1, and binds single pieces and sibling
 * controllers found under the same parent. StartGrade copies the chapter's names from
 * ControllerStart.levelList, counts active pieces whose names match, turns the count into 0–3
 * stars using that level's oneStar, twoStar and threeStar, and hands the result to
 * ControllerGrade.PlayStarAnim. ResetMatch hides every listed piece, then shows the fixed default
 * hair and the pajamas. Start must run before either public method, because both read what it
 * fills.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 玩家配色。
/// </summary>
public class ManagerPlayer : MonoBehaviour
{
    /// <summary>
    /// Bound in Start to single nodes under ToyLayer_1/Ontology. The briefs field is taken from the
    /// node named Underwear.
    /// </summary>
    [HideInInspector]
    public GameObject pajamas, bra, briefs, hand;

    /// <summary>
    /// Each list holds the direct children of one slot container, in hierarchy order. A child's
    /// GameObject name is the key that StartGrade compares with starMatchList. Start only appends,
    /// so each list holds one copy of each child only if Start runs once.
    /// </summary>
    [HideInInspector]
    public List<GameObject> bangGoList = new List<GameObject>(),
                            hairBeforeGoList = new List<GameObject>(),
                            hairBehindGoList = new List<GameObject>(),
                            makeupGoList = new List<GameObject>(),
                            coatGoList = new List<GameObject>(),
                            shirtGoList = new List<GameObject>(),
                            bottomsGoList = new List<GameObject>(),
                            socksGoList = new List<GameObject>(),
                            shoesGoList = new List<GameObject>(),
                            hatGoList = new List<GameObject>(),
                            necklaceGoList = new List<GameObject>(),
                            handheldGoList = new List<GameObject>();

    /// <summary>
    /// Holds the chapter's match names for a single grading pass. StartGrade fills it at the start
    /// and clears it at the end, so it is empty between calls. Duplicate names are copied as they
    /// are, and each copy counts as a match again.
    /// </summary>
    [HideInInspector]
    public List<string> starMatchList = new List<string>();

    /// <summary>
    /// Match total for the current grading pass. Every threshold branch in StartGrade sets it back
    /// to zero once the star value is picked.
    /// </summary>
    int starMatchCount;
    ControllerGrade controllerGrade;
    ManagerMonologue managerMonologue;
    ControllerStart controllerStart;

    /// <summary>
    /// Transform.FindChild searches by path relative to this transform. If a path is missing it
    /// returns null, and the following .gameObject or GetComponent call throws, so the hierarchy
    /// names must match exactly.
    /// </summary>
    void Start()
    {
        // Ui004, Ui002 and Begin are looked up as siblings, so this object must share a parent
        // with them.
        controllerGrade = transform.parent.FindChild("Ui004").GetComponent<ControllerGrade>();
        hand = transform.FindChild("ToyLayer_1/Ontology/Hand").gameObject;
        pajamas = transform.FindChild("ToyLayer_1/Ontology/Pajamas").gameObject;
        bra = transform.FindChild("ToyLayer_1/Ontology/Bra").gameObject;
        briefs = transform.FindChild("ToyLayer_1/Ontology/Underwear").gameObject;
        managerMonologue = transform.parent.FindChild("Ui002").GetComponent<ManagerMonologue>();
        controllerStart = transform.parent.FindChild("Begin").GetComponent<ControllerStart>();
        // Enumerating a Transform yields only its direct children. Pieces nested one level deeper
        // are not added and so are never graded or reset.
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Head/Bang")) { bangGoList.Add(tmpTrans.gameObject); }
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Head/HairBefore")) { hairBeforeGoList.Add(tmpTrans.gameObject); }
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Behind/HairBehind")) { hairBehindGoList.Add(tmpTrans.gameObject); }
        // The makeup slot is filled from the FaceWings container.
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Head/FaceWings")) { makeupGoList.Add(tmpTrans.gameObject); }
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Ontology/Coat")) { coatGoList.Add(tmpTrans.gameObject); }
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Ontology/Shirt")) { shirtGoList.Add(tmpTrans.gameObject); }
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Ontology/Bottoms")) { bottomsGoList.Add(tmpTrans.gameObject); }
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Ontology/Socks")) { socksGoList.Add(tmpTrans.gameObject); }
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Ontology/Shoes")) { shoesGoList.Add(tmpTrans.gameObject); }
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Head/Hat")) { hatGoList.Add(tmpTrans.gameObject); }
        // The necklace slot reads the container named Necklace1.
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Ontology/Necklace1")) { necklaceGoList.Add(tmpTrans.gameObject); }
        foreach (Transform tmpTrans in transform.FindChild("ToyLayer_1/Ontology/Handheld")) { handheldGoList.Add(tmpTrans.gameObject); }
    }

    /// <summary>
    /// 进入评分读取当前关卡对应的匹配物。 
    /// </summary>
    public void StartGrade()
    {
        // Chapter n reads levelList[n - 1]. For example, chapter 3 reads levelList[2]. Entries are
        // appended to whatever starMatchList already holds, which is why it is cleared at the end
        // of this method.
        if (managerMonologue.selectedChapter == 1)
        {
            foreach (var item in controllerStart.levelList[0].starMatchList)
            {
                starMatchList.Add(item);
            }
        }
        else if (managerMonologue.selectedChapter == 2)
        {
            foreach (var item in controllerStart.levelList[1].starMatchList)
            {
                starMatchList.Add(item);
            }
        }
        else if (managerMonologue.selectedChapter == 3)
        {
            foreach (var item in controllerStart.levelList[2].starMatchList)
            {
                starMatchList.Add(item);
            }
        }
        else if (managerMonologue.selectedChapter == 4)
        {
            foreach (var item in controllerStart.levelList[3].starMatchList)
            {
                starMatchList.Add(item);
            }
        }
        else if (managerMonologue.selectedChapter == 5)
        {
            foreach (var item in controllerStart.levelList[4].starMatchList)
            {
                starMatchList.Add(item);
            }
        }
        else if (managerMonologue.selectedChapter == 6)
        {
            foreach (var item in controllerStart.levelList[5].starMatchList)
            {
                starMatchList.Add(item);
            }
        }
        else if (managerMonologue.selectedChapter == 7)
        {
            foreach (var item in controllerStart.levelList[6].starMatchList)
            {
                starMatchList.Add(item);
            }
        }
        else if (managerMonologue.selectedChapter == 8)
        {
            foreach (var item in controllerStart.levelList[7].starMatchList)
            {
                starMatchList.Add(item);
            }
        }
        else if (managerMonologue.selectedChapter == 9)
        {
            foreach (var item in controllerStart.levelList[8].starMatchList)
            {
                starMatchList.Add(item);
            }
        }

        // For each active piece, every equal entry in starMatchList adds one. For example, with
        // the list {"a", "b", "a"}, an active piece named "a" adds 2 and one named "c" adds 0.
        // Hair-before and hair-behind pieces are not part of this scoring.
        for (int i = 0; i < bangGoList.Count; i++)
        {
            //Bang
            if (bangGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    // String == is an exact, case-sensitive comparison of the whole GameObject
                    // name.
                    if (starMatchList[j] == bangGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }


        //Makeup
        for (int i = 0; i < makeupGoList.Count; i++)
        {
            // Same counting rule as the bang loop. Inactive pieces are skipped before any name is
            // compared.
            if (makeupGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    if (starMatchList[j] == makeupGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }

        //Coat
        for (int i = 0; i < coatGoList.Count; i++)
        {
            // Coat pieces are scored the same way, and their hits add to the same running total.
            if (coatGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    if (starMatchList[j] == coatGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }

        //Shirt
        for (int i = 0; i < shirtGoList.Count; i++)
        {
            if (shirtGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    if (starMatchList[j] == shirtGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }

        //Bottoms
        for (int i = 0; i < bottomsGoList.Count; i++)
        {
            // Bottoms are scored the same way. Because a slot can have several active children at
            // once, more than one of them can add to the count.
            if (bottomsGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    if (starMatchList[j] == bottomsGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }

        //Socks
        for (int i = 0; i < socksGoList.Count; i++)
        {
            if (socksGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    if (starMatchList[j] == socksGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }

        //Shoes
        for (int i = 0; i < shoesGoList.Count; i++)
        {
            // Shoes are scored with the same per-name, per-entry counting.
            if (shoesGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    if (starMatchList[j] == shoesGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }

        //Hat
        for (int i = 0; i < hatGoList.Count; i++)
        {
            if (hatGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    if (starMatchList[j] == hatGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }

        //Necklace
        for (int i = 0; i < necklaceGoList.Count; i++)
        {
            // Necklace pieces come from the Necklace1 container and are scored the same way.
            if (necklaceGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    if (starMatchList[j] == necklaceGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }

        //Handheld
        for (int i = 0; i < handheldGoList.Count; i++)
        {
            // Handheld is the last slot counted. After this, starMatchCount holds the full total
            // used for the star bands.
            if (handheldGoList[i].activeSelf)
            {
                for (int j = 0; j < starMatchList.Count; j++)
                {
                    if (starMatchList[j] == handheldGoList[i].name)
                    {
                        starMatchCount++;
                    }
                }
            }
        }

        // Stays 0 if selectedChapter is outside 1–9, because then no branch below runs.
        int starValue = 0;
        //1
        if (managerMonologue.selectedChapter == 1)
        {
            // The count falls into one of four bands set by the level's thresholds. For example,
            // with oneStar=2, twoStar=4 and threeStar=6: a count of 1 gives 0 stars, 3 gives 1, 5
            // gives 2, and 6 or more gives 3.
            if (starMatchCount < controllerStart.levelList[0].oneStar)
            {
                starValue = 0;
                // The count is reset inside each band so the next grading pass starts from zero.
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[0].oneStar && starMatchCount < controllerStart.levelList[0].twoStar)
            {
                starValue = 1;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[0].twoStar && starMatchCount < controllerStart.levelList[0].threeStar)
            {
                starValue = 2;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[0].threeStar)
            {
                starValue = 3;
                starMatchCount = 0;
            }
        }

        //2
        else if (managerMonologue.selectedChapter == 2)
        {
            // Chapter 2 uses the same banding, with levelList[1]'s thresholds.
            if (starMatchCount < controllerStart.levelList[1].oneStar)
            {
                starValue = 0;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[1].oneStar && starMatchCount < controllerStart.levelList[1].twoStar)
            {
                starValue = 1;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[1].twoStar && starMatchCount < controllerStart.levelList[1].threeStar)
            {
                starValue = 2;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[1].threeStar)
            {
                starValue = 3;
                starMatchCount = 0;
            }
        }

        //3
        else if (managerMonologue.selectedChapter == 3)
        {
            // Chapter 3 bands against levelList[2].
            if (starMatchCount < controllerStart.levelList[2].oneStar)
            {
                starValue = 0;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[2].oneStar && starMatchCount < controllerStart.levelList[2].twoStar)
            {
                starValue = 1;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[2].twoStar && starMatchCount < controllerStart.levelList[2].threeStar)
            {
                starValue = 2;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[2].threeStar)
            {
                starValue = 3;
                starMatchCount = 0;
            }
        }

        //4
        else if (managerMonologue.selectedChapter == 4)
        {
            // Chapter 4 bands against levelList[3].
            if (starMatchCount < controllerStart.levelList[3].oneStar)
            {
                starValue = 0;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[3].oneStar && starMatchCount < controllerStart.levelList[3].twoStar)
            {
                starValue = 1;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[3].twoStar && starMatchCount < controllerStart.levelList[3].threeStar)
            {
                starValue = 2;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[3].threeStar)
            {
                starValue = 3;
                starMatchCount = 0;
            }
        }

        //5
        else if (managerMonologue.selectedChapter == 5)
        {
            // Chapter 5 bands against levelList[4].
            if (starMatchCount < controllerStart.levelList[4].oneStar)
            {
                starValue = 0;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[4].oneStar && starMatchCount < controllerStart.levelList[4].twoStar)
            {
                starValue = 1;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[4].twoStar && starMatchCount < controllerStart.levelList[4].threeStar)
            {
                starValue = 2;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[4].threeStar)
            {
                starValue = 3;
                starMatchCount = 0;
            }
        }
        else if (managerMonologue.selectedChapter == 6)
        {
            // Chapter 6 bands against levelList[5].
            if (starMatchCount < controllerStart.levelList[5].oneStar)
            {
                starValue = 0;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[5].oneStar && starMatchCount < controllerStart.levelList[5].twoStar)
            {
                starValue = 1;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[5].twoStar && starMatchCount < controllerStart.levelList[5].threeStar)
            {
                starValue = 2;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[5].threeStar)
            {
                starValue = 3;
                starMatchCount = 0;
            }
        }
        else if (managerMonologue.selectedChapter == 7)
        {
            // Chapter 7 bands against levelList[6].
            if (starMatchCount < controllerStart.levelList[6].oneStar)
            {
                starValue = 0;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[6].oneStar && starMatchCount < controllerStart.levelList[6].twoStar)
            {
                starValue = 1;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[6].twoStar && starMatchCount < controllerStart.levelList[6].threeStar)
            {
                starValue = 2;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[6].threeStar)
            {
                starValue = 3;
                starMatchCount = 0;
            }
        }
        else if (managerMonologue.selectedChapter == 8)
        {
            // Chapter 8 bands against levelList[7].
            if (starMatchCount < controllerStart.levelList[7].oneStar)
            {
                starValue = 0;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[7].oneStar && starMatchCount < controllerStart.levelList[7].twoStar)
            {
                starValue = 1;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[7].twoStar && starMatchCount < controllerStart.levelList[7].threeStar)
            {
                starValue = 2;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[7].threeStar)
            {
                starValue = 3;
                starMatchCount = 0;
            }
        }
        else if (managerMonologue.selectedChapter == 9)
        {
            // Chapter 9 bands against levelList[8].
            if (starMatchCount < controllerStart.levelList[8].oneStar)
            {
                starValue = 0;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[8].oneStar && starMatchCount < controllerStart.levelList[8].twoStar)
            {
                starValue = 1;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[8].twoStar && starMatchCount < controllerStart.levelList[8].threeStar)
            {
                starValue = 2;
                starMatchCount = 0;
            }
            else if (starMatchCount >= controllerStart.levelList[8].threeStar)
            {
                starValue = 3;
                starMatchCount = 0;
            }
        }

        // Without this clear, the next StartGrade would append the chapter names again and every
        // match would count twice.
        starMatchList.Clear();//必要
        // Receives a star value from 0 to 3.
        controllerGrade.PlayStarAnim(starValue);
    }

    /// <summary>
    /// 重置玩家配色。
    /// </summary>
    public void ResetMatch()
    {
        // Every piece in all twelve slots is switched off first, so only the defaults turned on
        // below stay visible.
        for (int i = 0; i < bangGoList.Count; i++) { bangGoList[i].SetActive(false); }
        for (int i = 0; i < hairBeforeGoList.Count; i++) { hairBeforeGoList[i].SetActive(false); }
        for (int i = 0; i < hairBehindGoList.Count; i++) { hairBehindGoList[i].SetActive(false); }
        for (int i = 0; i < makeupGoList.Count; i++) { makeupGoList[i].SetActive(false); }
        for (int i = 0; i < coatGoList.Count; i++) { coatGoList[i].SetActive(false); }
        for (int i = 0; i < shirtGoList.Count; i++) { shirtGoList[i].SetActive(false); }
        for (int i = 0; i < bottomsGoList.Count; i++) { bottomsGoList[i].SetActive(false); }
        for (int i = 0; i < socksGoList.Count; i++) { socksGoList[i].SetActive(false); }
        for (int i = 0; i < shoesGoList.Count; i++) { shoesGoList[i].SetActive(false); }
        for (int i = 0; i < hatGoList.Count; i++) { hatGoList[i].SetActive(false); }
        for (int i = 0; i < necklaceGoList.Count; i++) { necklaceGoList[i].SetActive(false); }
        for (int i = 0; i < handheldGoList.Count; i++) { handheldGoList[i].SetActive(false); }

        //Bang
        for (int i = 0; i < bangGoList.Count; i++)
        {
            // Matches the exact name. If no child has it, the slot stays empty. If several
            // children share it, all of them are turned on.
            if (bangGoList[i].name == "w10008_Bang")
            {
                bangGoList[i].SetActive(true);
            }
        }
        //Before
        for (int i = 0; i < hairBeforeGoList.Count; i++)
        {
            // Front hair is restored to the piece with the fixed default name.
            if (hairBeforeGoList[i].name == "w10008_HairBefore")
            {
                hairBeforeGoList[i].SetActive(true);
            }
        }
        //Behind
        for (int i = 0; i < hairBehindGoList.Count; i++)
        {
            // Back hair is restored the same way, from the Behind container.
            if (hairBehindGoList[i].name == "w10008_HairBehind")
            {
                hairBehindGoList[i].SetActive(true);
            }
        }

        // Bra and briefs are hidden and the pajamas are shown. The hand node is left as it was.
        bra.SetActive(false);
        briefs.SetActive(false);
        pajamas.SetActive(true);
    }
}
