/*
 * Owns the clock sections for one round. PrepareSections records hit state for each HitSectionData
 * and takes a matching ClockSection from a pool. ShowSections and HideSections grow or shrink
 * every section together over a duration. Sections and _clockSections are parallel lists, so index
 * i in one matches index i in the other. HideSections ends by returning every ClockSection to the
 * pool and clearing both lists; PrepareSections only appends.
 */
using RallaLia.DiceBreaker.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

namespace RallaLia.DiceBreaker.Visual
{
    public class ClockSections : MonoBehaviour
    {
        [SerializeField]
        GameObject _sectionPrefab;

        ObjectPool<ClockSection> _sectionsPool;
        public List<HitSection> Sections = new List<HitSection>(20);
        List<ClockSection> _clockSections = new List<ClockSection>(20);

        [Range(0.5f, 30)]
        public float Complexity = 2;
        [Range(1f, 10)]
        public float Radius = 3;
        [Range(1f, 10)]
        public float StartRadius = 10;

        public void Awake()
        {
            _sectionsPool = new ObjectPool<ClockSection>(_sectionPrefab, 20, null, transform);
        }

        /// <summary>
        /// Only Complexity, Position and BonusAtEnd are set here. Radius, Width, BonusWidth and
        /// Alpha are left for ShowSections to animate.
        /// </summary>
        public void PrepareSections(ref HitSectionData[] sections)
        {
            for( int i=0; i < sections.Length; i++)
            {
                Sections.Add(new HitSection()
                {
                    Data = sections[i],
                    Hit = false,
                    BonusHit = false
                });

                var clockSection = _sectionsPool.GetInstance();
                clockSection.Complexity = Complexity;
                clockSection.Position = sections[i].Position;
                clockSection.BonusAtEnd = sections[i].BonusAtEnd;
                clockSection.transform.SetParent(transform, false);
                _clockSections.Add(clockSection);
                clockSection.gameObject.SetActive(true);
            }
        }

        private void RestoreSections()
        {

        }

        public IEnumerator ShowSections( float duration )
        {
            // lerp rises to elapsed/duration, and the last frame can exceed 1 (duration 1, elapsed
            // 1.02). Mathf.Lerp clamps, so sections end exactly at full size. A duration of 0
            // skips the loop and leaves sections untouched.
            float elapsedTime = 0;
            float lerp = 0;

            while ( elapsedTime < duration)
            {
                elapsedTime += Time.deltaTime;
                lerp = elapsedTime / duration;
                for (int i = 0; i < Sections.Count; ++i )
                {
                    LerpSectionShow(i, lerp);
                }
                yield return null;
            }
        }

        public IEnumerator HideSections(float duration)
        {
            float elapsedTime = 0;
            float lerp = 0;

            while (elapsedTime < duration)
            {
                elapsedTime += Time.deltaTime;
                // lerp falls from about 1 to 0 or below. Clamping makes the last frame draw zero
                // width and alpha before the sections are cleared.
                lerp = 1 - elapsedTime / duration;
                for (int i = 0; i < Sections.Count; ++i)
                {
                    LerpSectionShow(i, lerp);
                }
                yield return null;
            }

            ClearSections();
        }

        private void ClearSections()
        {
            for( int i = 0; i < _clockSections.Count; i++)
            {
                // Each section goes back through its own Pool reference.
                _clockSections[i].Pool.ReturnInstance(_clockSections[i]);
            }
            _clockSections.Clear();
            Sections.Clear();
        }

        /// <summary>
        /// Interpolates one section between hidden (StartRadius, zero width, alpha 0) and shown
        /// (Radius, Data.Width, alpha 1), with BonusPercentWidth of the width as bonus. For
        /// example, Width 60 and BonusPercentWidth 0.25 at progress 0.5 give Width 30 and
        /// BonusWidth 7.5.
        /// </summary>
        private void LerpSectionShow(int i, float progress)
        {
            _clockSections[i].Radius = Mathf.Lerp(StartRadius, Radius, progress);
            _clockSections[i].Width = Mathf.Lerp(0, Sections[i].Data.Width, progress);
            _clockSections[i].BonusWidth = Mathf.Lerp(0, Sections[i].Data.BonusPercentWidth * Sections[i].Data.Width, progress);
            _clockSections[i].Alpha = Mathf.Lerp(0, 1, progress);
        }
    }

}
