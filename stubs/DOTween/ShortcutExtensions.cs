// Stand-in for DOTween: the shortcut tweens (DO...) on transforms and UI elements.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 euler = Vector3.zero;
            Quaternion rotation = Quaternion.identity;
            return DOTween.To(target, () =>
            {
                euler = target.localEulerAngles;
                rotation = target.localRotation;
                return 0f;
            }, f =>
            {
                Vector3 turn = endValue - euler;
                if (mode == RotateMode.Fast)
                {
                    turn = new Vector3(Wrap(turn.x), Wrap(turn.y), Wrap(turn.z));
                }
                target.localRotation = mode == RotateMode.WorldAxisAdd ? Quaternion.Euler(endValue * f) * rotation
                    : Quaternion.Euler(euler + turn * f);
            }, 1f, duration);
        }

        static float Wrap(float angle)
        {
            return angle - 360f * (float)Math.Round(angle / 360f);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 origin = Vector3.zero;
            Vector3[] points = null;
            return DOTween.To(target, () =>
            {
                origin = target.localPosition;
                points = new Vector3[Math.Max(2, (int)(vibrato * duration)) + 1];
                double angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 1; i < points.Length - 1; i++)
                {
                    float size = fadeOut ? strength * (points.Length - 1 - i) / (points.Length - 2) : strength;
                    points[i] = new Vector3((float)Math.Cos(angle * Math.PI / 180), (float)Math.Sin(angle * Math.PI / 180), 0) * size;
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                }
                return 0f;
            }, f =>
            {
                float x = f * (points.Length - 1);
                int i = Math.Min((int)x, points.Length - 2);
                Vector3 p = origin + points[i] + (points[i + 1] - points[i]) * (x - i);
                target.localPosition = snapping ? new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z)) : p;
            }, 1f, duration).SetEase(Ease.Linear);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tweener(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }
    }
}
