// Stand-in for DOTween (DG.Tweening): the running tweens and the hidden object whose Update moves them.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent _driver;

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween tween)
        {
            if (_driver == null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }

        class DOTweenComponent : MonoBehaviour
        {
            /// <summary>
            /// Every tween here steps in Update by scaled deltaTime, with no DOTween timeScale or
            /// other update types.
            /// </summary>
            void Update()
            {
                foreach (var tween in tweens.ToArray())
                {
                    if (tween.Step(Time.deltaTime)) tweens.Remove(tween);
                }
            }
        }
    }
}
