/*
 * Plays an on-screen countdown. StartCount restarts a coroutine that shows mCountValue down to 0,
 * one number per second, with each number fading in while shrinking from a larger scale.
 */
using System.Collections;
using UnityEngine;

public class CSG48_7 : UIManager2
{
        /// <summary>
        /// Counting starts here and includes 0, so 15 gives 16 numbers over about 16 seconds.
        /// </summary>
        private long mCountValue = 15;
        private UnityEngine.Vector3 mStartScale = new UnityEngine.Vector3( 2.0f, 2.0f, 2.0f );
        /// <summary>
        /// This larger start scale is used for the values 3 down to 0.
        /// </summary>
        private UnityEngine.Vector3 mLastStartScale = new UnityEngine.Vector3( 3.0f, 3.0f, 3.0f );

        public CSG48_7()
        {
        }

        // ------------------------------------------------------------
        protected override void
            OnDestroy()
        {
                Release();
        }

        // ------------------------------------------------------------
        public override void
            OnBackButton()
        {
        }

        // ------------------------------------------------------------
        protected override void
            InitUIManager()
        {
                base.InitUIManager ();
        }

        // ------------------------------------------------------------
        private IEnumerator
            UpdateCountLabel()
        {
                GameObject labelObj = GetGameObject("g48_7_1_0_Label");
                if(labelObj == null)
                {
                        yield break;
                }
                UILabel label = labelObj.GetComponent<UILabel>();
                if(label == null)
                {
                        yield break;
                }

                long countValue = mCountValue;
                UnityEngine.Vector3 startScale = mStartScale;
                UnityEngine.WaitForSeconds wait = new UnityEngine.WaitForSeconds(1.0f);
                while(countValue >= 0)
                {
                        // Once countValue reaches 3, the larger scale stays in use for the rest of
                        // the run.
                        if(countValue <= 3)
                        {
                                startScale = mLastStartScale;
                        }
                        label.alpha = 0;
                        labelObj.transform.localScale = startScale;
                        // Alpha and scale are reset first so each number starts hidden and
                        // enlarged. Tweens left over from the previous number are cancelled so
                        // they do not act on the label alongside the new ones.
                        LeanTween.cancel(labelObj);
                        // The fade checks that the label object still exists, because it can be
                        // destroyed while the tween is running.
                        LeanTween.value(label.gameObject, (float value) => { if(label.gameObject != null) { label.alpha = value;} }, 0.0f, 1.0f, 0.6f)
                                .setEase(LeanTweenType.easeInCirc);
                        LeanTween.scale(labelObj, UnityEngine.Vector3.one, 0.6f).setEase(LeanTweenType.easeInCirc);
                        label.text = countValue.ToString();
                        --countValue;
                        // One WaitForSeconds instance is reused for every tick.
                        yield return wait;
                }

                yield return null;
        }

        // ------------------------------------------------------------
        // ------------------------------------------------------------
        public void
            StartCount()
        {
                // Stopping by name first means a second call restarts the countdown from the top
                // instead of running two at once. The string form of StartCoroutine is what lets
                // StopCoroutine find it by name.
                StopCoroutine("UpdateCountLabel");
                StartCoroutine("UpdateCountLabel");
        }
}
