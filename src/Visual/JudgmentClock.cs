/*
 * Runs a timing test: a hand sweeps once around the clock while the player taps, and each tap is
 * judged against the prepared sections. PerformTest stores the data, fills in a default position
 * function, prepares the sections and starts the attack or defense coroutine. Each coroutine shows
 * the sections and advances the hand every frame. It stops when progress reaches 1 or a miss sets
 * _breake, then hides the sections and sets TestDone. OnPointerDown scores taps only while
 * _enabled is set. Attack needs the sections hit in order and ends with Result 1 or -1. Defense
 * adds a share of Result for each hit.
 */
using System;
using System.Collections;
using RallaLia.DiceBreaker.Core;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RallaLia.DiceBreaker.Visual
{
    [RequireComponent(typeof(ClockSections))]
    public class JudgmentClock : VisualElement, IPointerDownHandler
    {

        /// <summary>
        /// Used as the duration of both the section show and the section hide transitions.
        /// </summary>
        [Range(0.01f, 0.5f)]
        public float SectionsTransitionDuration = 0.2f;

        public GameObject HandMarkerPrefab;

        public AudioClip CLIP_HIT;
        public AudioClip CLIP_BONUS_HIT;
        public AudioClip CLIP_MISS;

        /// <summary>
        /// Each tap takes one marker from this pool in PutMarker.
        /// </summary>
        private ObjectPool<ClockHandMarker> _markersPool;

        public override bool StartAsDeactivated { get { return true; } }

        private JudgmentClockData _data;

        /// <summary>
        /// _enabled gates OnPointerDown and is true only while the hand is sweeping. _breake is set
        /// by a miss and ends the sweep loop early.
        /// </summary>
        private bool _enabled;
        private bool _breake;

        /// <summary>
        /// Input lag subtracted when judging a tap. It is reread from GameManager on every
        /// PerformTest and is not serialized.
        /// </summary>
        [NonSerialized]
        public float CalibrationDelay;

        private ClockSections _sections;

        [SerializeField]
        private ClockHand _hand;

        /// <summary>
        /// _currentSection is the index of the next section the attack test expects.
        /// _normalizedPosition is sweep progress from 0 to 1.
        /// </summary>
        private int _currentSection;
        private float _normalizedPosition;

        /// <summary>
        /// Maps sweep progress to degrees. For example, 0.25 gives 90.
        /// </summary>
        public static float DefaultClockFunction(float normalizedPosition)
        {
            return normalizedPosition * 360.0f;
        }

        protected override void InitializeOnAwake()
        {
            base.InitializeOnAwake();
            _sections = GetComponent<ClockSections>();

            _markersPool = new ObjectPool<ClockHandMarker>(HandMarkerPrefab, 10, null, transform);
        }

        public void PerformTest(JudgmentClockData data)
        {
            _data = data;

            CalibrationDelay = Singleton<GameManager>.Instance.ClockHandCalibration;

            // Cleared first so that a caller polling TestDone waits until the coroutine has
            // finished.
            _data.TestDone = false;

            if(_data.CalculatePosition == null)
            {
                _data.CalculatePosition = new JudgmentClockData.CalculateClockHandPositionDelegate(DefaultClockFunction);
            }

            // Passed by ref, so PrepareSections can assign _data.Sections itself.
            _sections.PrepareSections(ref _data.Sections);

            // A type of Undefined starts no coroutine, so TestDone stays false.
            if (_data.Type == JudgmentClockData.TestType.Attack)
            {
                StartCoroutine(PerformeAttackTest());
            }
            else if(_data.Type == JudgmentClockData.TestType.Defens)
            {
                StartCoroutine(PerformeDefensTest());
            }
            
        }

        private IEnumerator PerformeAttackTest()
        {
            //show sections

            yield return StartCoroutine(_sections.ShowSections(SectionsTransitionDuration));

            _hand.Position = 0.0f;
            _hand.Show();

            _enabled = true;
            _breake = false;

            // Only attack scoring reads _currentSection, so only this test resets it.
            _currentSection = 0;
            _normalizedPosition = 0.0f;

            while(_normalizedPosition < 1.0f && !_breake)
            {
                IncrementAndUpdateHandPosition();

                yield return null;
            }

            // Taps are disabled before scoring, so a tap that arrives late cannot change the
            // result.
            _enabled = false;

            _hand.Hide();

            // Result is the AND of every section's Hit flag. For example, with 3 sections and 2
            // hit the result is -1. An empty section list yields 1.
            bool result = true;

            for (int i = 0; i < _sections.Sections.Count; i++)
            {
                result &= _sections.Sections[i].Hit;
            }

            _data.Result = result ? 1 : -1;

            // Here TestDone is set before the hide transition, so a caller can move on while the
            // sections fade out. The defense test sets it only after hiding.
            _data.TestDone = true;

            //hide sections

            yield return StartCoroutine(_sections.HideSections(SectionsTransitionDuration));
        }

        private IEnumerator PerformeDefensTest()
        {
            yield return StartCoroutine(_sections.ShowSections(SectionsTransitionDuration));

            _hand.Position = 0.0f;
            _hand.Show();

            _enabled = true;
            _breake = false;

            // _data.Result is not reset here, so defense hits add to whatever value the caller
            // supplied.
            _normalizedPosition = 0.0f;

            while (_normalizedPosition < 1.0f && !_breake)
            {
                IncrementAndUpdateHandPosition();

                yield return null;
            }

            _enabled = false;

            _hand.Hide();

            yield return StartCoroutine(_sections.HideSections(SectionsTransitionDuration));

            _data.TestDone = true;
        }

        public void StartDemoMode()
        {
            // With a Type of Undefined, taps in demo mode place markers but score nothing.
            _data = new JudgmentClockData()
            {
                HasModifires = false,
                Sections = null,
                Speed = Singleton<GameManager>.Instance.GetJudgmentClockHandDefaultSpeed(),
                Type = JudgmentClockData.TestType.Undefined,
                CalculatePosition = new JudgmentClockData.CalculateClockHandPositionDelegate(DefaultClockFunction)
            };

            StartCoroutine(DemoMode());
        }

        private IEnumerator DemoMode()
        {
            yield return StartCoroutine(_sections.ShowSections(SectionsTransitionDuration));

            _hand.Position = 0.0f;
            _hand.Show();

            _enabled = true;
            _breake = false;

            _normalizedPosition = 0.0f;

            while (!_breake)
            {
                // Wraps progress back into one turn. For example, 1.02 becomes 0.02. The check
                // runs before the increment, so a value just above 1 is used for one frame.
                if (_normalizedPosition > 1.0f)
                {
                    _normalizedPosition -= 1.0f;
                }
                IncrementAndUpdateHandPosition();

                yield return null;
            }
        }

        /// <summary>
        /// Moves the hand to the tap position for a moment to copy its world pose onto the marker,
        /// then puts the hand back.
        /// </summary>
        private void PutMarker(float position)
        {
            ClockHandMarker m = _markersPool.GetInstance();

            float tmp = _hand.Position;

            _hand.Position = position;

            m.transform.position = _hand.transform.position;
            m.transform.rotation = _hand.transform.rotation;

            m.gameObject.SetActive(true);

            _hand.Position = tmp;
        }

        /// <summary>
        /// Adds the bonus diamonds to the player and broadcasts DiamondsNumberChanged, which
        /// PlayerStatusBar listens to so it can refresh its label.
        /// </summary>
        private void OnBonusHit()
        {
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerGetPantsu();
            SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.Diamonds += Singleton<GameManager>.Instance.GetJudgmentClockBonus();
            SingleSceneSingleton<BattleFxManager>.Instance.EmitPants();
            SimpleMessageSystem.SMS.SendMessage(SimpleMessageSystem.MessageType.DiamondsNumberChanged);
        }

        private void IncrementAndUpdateHandPosition()
        {
            // The hand is drawn at the current value before progress advances, so the first frame
            // shows 0. With Speed 0.5 one full sweep takes about 2 seconds.
            _hand.Position = _data.CalculatePosition(_normalizedPosition);
            _normalizedPosition += _data.Speed * Time.deltaTime;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!_enabled)
            {
                return;
            }

            // The tap is judged where the hand was CalibrationDelay seconds earlier. For example,
            // with Speed 0.5, a delay of 0.1 and progress 0.4, the position used is 0.35, which
            // the default function turns into 126 degrees.
            float cp = _data.CalculatePosition(_normalizedPosition - _data.Speed * CalibrationDelay);

            PutMarker(cp);

            if (_data.Type == JudgmentClockData.TestType.Attack)
            {
                // Only the current, not yet hit section counts. A tap anywhere else, or any tap
                // after every section has been passed, plays the miss sound and stops the sweep.
                if (_currentSection < _sections.Sections.Count && !_sections.Sections[_currentSection].Hit && _sections.Sections[_currentSection].TestForHit(cp))
                {
                    SingleSceneSingleton<BattleFxManager>.Instance.ShowRandomHitLighting(_hand.LightingHitTarget.position);
                    if (_sections.Sections[_currentSection].TestForBonusHit(cp))
                    {
                        OnBonusHit();
                        Singleton<SoundManager>.Instance.PlaySFX(CLIP_BONUS_HIT);
                    }
                    else
                    {
                        Singleton<SoundManager>.Instance.PlaySFX(CLIP_HIT);
                    }
                    _currentSection++;
                }
                else
                {
                    Singleton<SoundManager>.Instance.PlaySFX(CLIP_MISS);
                    _breake = true;
                }
            }
            else if (_data.Type == JudgmentClockData.TestType.Defens)
            {
                bool hit = false;

                // The first section that contains the tap decides the outcome. If that section was
                // already hit, the loop stops with hit false and the tap counts as a miss.
                for (int i = 0; i < _sections.Sections.Count; i++)
                {
                    if (_sections.Sections[i].Hit)
                    {
                        if (_sections.Sections[i].TestForHit(cp))
                        {
                            hit = false;
                            break;
                        }
                    }
                    else if (_sections.Sections[i].TestForHit(cp))
                    {
                        SingleSceneSingleton<BattleFxManager>.Instance.ShowRandomHitLighting(_hand.LightingHitTarget.position);
                        if (_sections.Sections[i].TestForBonusHit(cp))
                        {
                            OnBonusHit();
                            Singleton<SoundManager>.Instance.PlaySFX(CLIP_BONUS_HIT);
                        }
                        else
                        {
                            Singleton<SoundManager>.Instance.PlaySFX(CLIP_HIT);
                        }

                        hit = true;

                        break;
                    }
                }

                if (hit)
                {
                    // With 4 sections, each hit adds 0.25. The count cannot be zero here, because
                    // hit is only set inside the loop.
                    _data.Result += 1.0f / _sections.Sections.Count;
                }
                else {
                    Singleton<SoundManager>.Instance.PlaySFX(CLIP_MISS);
                    _breake = true;
                }
            }
        }
    }
}
