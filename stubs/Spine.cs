// Stand-in for the Spine skeletal animation runtime: skeleton data, skins and animation state, with a built-in placeholder skeleton.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>List whose backing array is exposed; here Items has no spare slots.</summary>
    public class ExposedList<T>
    {
        public T[] Items;

        /// <summary>Makes a list holding the given items.</summary>
        public ExposedList(params T[] items)
        {
            Items = items;
        }
    }

    /// <summary>A named set of attachments.</summary>
    public class Skin
    {
        /// <summary>Makes a skin called name.</summary>
        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>A named animation of a given length in seconds.</summary>
    public class Animation
    {
        /// <summary>Makes an animation called name lasting duration seconds.</summary>
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    /// <summary>The skins and animations of a skeleton.</summary>
    public class SkeletonData
    {
        /// <summary>Makes data with the given skins and animations.</summary>
        public SkeletonData(Skin[] skins, Animation[] animations)
        {
            Skins = new ExposedList<Skin>(skins);
            Animations = new ExposedList<Animation>(animations);
        }

        public ExposedList<Skin> Skins { get; private set; }
        public ExposedList<Animation> Animations { get; private set; }

        /// <summary>The skin called name, or null.</summary>
        internal Skin FindSkin(string name)
        {
            return Array.Find(Skins.Items, s => s.Name == name);
        }

        /// <summary>The animation called name, or null.</summary>
        internal Animation FindAnimation(string name)
        {
            return Array.Find(Animations.Items, a => a.Name == name);
        }
    }

    /// <summary>A skeleton instance: its data and the name of its current skin.</summary>
    public class Skeleton
    {
        /// <summary>Makes a skeleton over data.</summary>
        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; private set; }

        /// <summary>Name of the current skin.</summary>
        public string Skin { get; private set; }

        /// <summary>Makes the skin called name current; throws if the data has no such skin.</summary>
        public void SetSkin(string name)
        {
            if (Data.FindSkin(name) == null)
                throw new ArgumentException("Skin not found: " + name, nameof(name));
            Skin = name;
        }
    }

    /// <summary>An animation playing on a track.</summary>
    public class TrackEntry
    {
        /// <summary>Makes an entry playing animation.</summary>
        public TrackEntry(Animation animation)
        {
            Animation = animation;
        }

        public Animation Animation { get; private set; }
    }

    /// <summary>Which animation plays on each track.</summary>
    public class AnimationState
    {
        private readonly SkeletonData _data;
        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        /// <summary>Makes a state for skeletons of data.</summary>
        public AnimationState(SkeletonData data)
        {
            _data = data;
        }

        /// <summary>Plays the named animation on a track; throws if the data has no such animation.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = _data.FindAnimation(animationName);
            if (animation == null)
                throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            TrackEntry entry = new TrackEntry(animation);
            _tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>The entry playing on a track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            _tracks.TryGetValue(trackIndex, out TrackEntry entry);
            return entry;
        }
    }
}

namespace Spine.Unity
{
    /// <summary>
    /// UI skeleton renderer. Its data is a built-in placeholder (skins default, red, blue, green
    /// and the 1.5 s animation "good"), standing in for the missing art.
    /// </summary>
    public class SkeletonGraphic : UnityEngine.MonoBehaviour
    {
        public string initialSkinName;

        [NonSerialized]
        private Skeleton _skeleton;
        [NonSerialized]
        private AnimationState _animationState;

        /// <summary>The skeleton instance.</summary>
        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return _skeleton;
            }
        }

        /// <summary>The animation state of the skeleton.</summary>
        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return _animationState;
            }
        }

        /// <summary>
        /// Builds the skeleton and its state when missing; with overwrite, or when building,
        /// makes initialSkinName (or "default" when empty) the current skin.
        /// </summary>
        public void Initialize(bool overwrite)
        {
            if (_skeleton != null && !overwrite)
                return;
            if (_skeleton == null)
            {
                SkeletonData data = new SkeletonData(
                    new[] { new Skin("default"), new Skin("red"), new Skin("blue"), new Skin("green") },
                    new[] { new Animation("good", 1.5f) });
                _skeleton = new Skeleton(data);
                _animationState = new AnimationState(data);
            }
            _skeleton.SetSkin(string.IsNullOrEmpty(initialSkinName) ? "default" : initialSkinName);
        }

        private void Awake()
        {
            Initialize(false);
        }
    }
}
