// Stand-in for the DragonBones Unity runtime (a renderer): an armature keeps the animation it was told to play and logs it.
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        Animation _animation;

        public Animation animation { get { return _animation ??= new Animation(this); } }
    }

    public class Animation
    {
        readonly UnityArmatureComponent _armature;

        internal Animation(UnityArmatureComponent armature) { _armature = armature; }

        public float timeScale { get; set; } = 1f;

        public string lastAnimationName { get; private set; }

        public void Play(string animationName)
        {
            lastAnimationName = animationName;
            Debug.LogFormat("[DragonBones] {0} plays {1}", _armature.name, animationName);
        }
    }

    public class UnityDragonBonesData : Object { }
}
