// Stand-in for the Unity engine's UI and events: not the engine. Only what the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToList())
                listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        /// <summary>Fades the colour's alpha to the value over the time given, in real time when
        /// told to ignore the time scale. On a hidden object it is set at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (gameObject.activeInHierarchy)
                StartCoroutine(Fade(alpha, duration, ignoreTimeScale));
            else
                color.a = alpha;
        }

        IEnumerator Fade(float alpha, float duration, bool ignoreTimeScale)
        {
            float from = color.a;
            for (float passed = 0; passed < duration;)
            {
                yield return null;
                passed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                color.a = from + (alpha - from) * Math.Min(passed / duration, 1);
            }
            color.a = alpha;
        }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
