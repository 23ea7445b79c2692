// Stand-in for the Spine runtime (Spine, Spine.Unity): a plain stand-in for the animation renderer.
// Nothing is drawn; an animation set on a track plays for a fixed time, then fires its "stop"
// event once.
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Event
    {
        public Event(EventData data)
        {
            Data = data;
        }

        public EventData Data { get; }
    }

    public class TrackEntry
    {
        internal float elapsed;
        internal bool stopped;

        public event AnimationState.EventDelegate Event;

        internal void Fire(AnimationState state, int trackIndex, string eventName)
        {
            Event?.Invoke(state, trackIndex, new Spine.Event(new EventData(eventName)));
        }
    }

    public class AnimationState
    {
        /// <summary>How long every animation plays before its "stop" event, in seconds.</summary>
        public const float AnimationSeconds = 1f;

        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        readonly System.Collections.Generic.Dictionary<int, TrackEntry> tracks = new System.Collections.Generic.Dictionary<int, TrackEntry>();
        readonly string owner;

        internal AnimationState(string owner)
        {
            this.owner = owner;
        }

        /// <summary>Replaces what the track plays.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Debug.Log("Spine: " + owner + " plays " + animationName);
            var entry = new TrackEntry();
            tracks[trackIndex] = entry;
            return entry;
        }

        internal void Update(float deltaTime)
        {
            foreach (var track in new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, TrackEntry>>(tracks))
            {
                TrackEntry entry = track.Value;
                entry.elapsed += deltaTime;
                if (entry.stopped || entry.elapsed < AnimationSeconds) continue;
                entry.stopped = true;
                entry.Fire(this, track.Key, "stop");
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        AnimationState state;

        public AnimationState AnimationState => state ??= new AnimationState(name);

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
