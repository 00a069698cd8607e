/*
 * Holds one judgment-clock test: its type, result, hand speed, direction, optional position
 * function and hit sections. It also places the sections on a 360-degree dial.
 * RandomizeSectionsPositions shuffles the section order with random sort keys, flips each
 * section's bonus side, then picks one of two layouts with a coin flip. RandomizeInSlots gives
 * each section an equal slot, borrows space between slots and falls back to
 * RandomizeOneAfterAnother when a slot cannot fit its section. Both layouts store each section's
 * center in degrees in Position.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
    public class JudgmentClockData
    {
        #region PUBLIC_TYPES

        public enum TestType
        {
            Attack,
            Defens,
            Undefined
        }

        public enum ClockDirection
        {
            Clockwise = 1,
            Counterclockwise = -1
        }

        /// <summary>
        /// JudgmentClockHandRandomSpeedModifire assigns functions that map a 0..1 progress to
        /// degrees on the dial.
        /// </summary>
        public delegate float CalculateClockHandPositionDelegate(float normalizedPosition);

        #endregion

        #region PRIVATE_CONSTANTS

        /// <summary>
        /// Degrees left empty at the start of the dial before any section; MIN_SPACE is the minimum
        /// gap kept after each section.
        /// </summary>
        private const float MIN_BEGINING_OFFSET = 30;
        private const float MIN_SPACE = 10;

        #endregion

        #region PUBLIC_FIELDS

        public bool TestDone;
        public float Result;
        public TestType Type = TestType.Undefined;
        public bool HasModifires;        
        public float Speed;
        public ClockDirection Direction = ClockDirection.Clockwise;
        public CalculateClockHandPositionDelegate CalculatePosition;

        public HitSectionData[] Sections;

        #endregion

        #region PUBLIC_METHODS
        #region Sections Randomization

        /// <summary>
        /// Restores the same defaults as the field initializers, so a reused instance looks freshly
        /// built.
        /// </summary>
        public void Clear()
        {
            Type = TestType.Undefined;
            Direction = ClockDirection.Clockwise;
            TestDone = false;
            Result = 0;
            HasModifires = false;
            Speed = 0;
            CalculatePosition = null;
            Sections = null;
        }

        /// <summary>
        /// Sections must already be set and non-empty, because both layouts index the last element.
        /// </summary>
        public void RandomizeSectionsPositions()
        {
            float totalWidth = 0;

            for (int i = 0; i < Sections.Length; i++)
            {
                // totalWidth counts each section plus one MIN_SPACE gap; the layouts use it to
                // size the remaining slack.
                totalWidth += Sections[i].Width + MIN_SPACE;
                // This 0..1 value serves only as a sort key that shuffles the order; the chosen
                // layout then overwrites it with degrees.
                Sections[i].Position = UnityEngine.Random.value;
                Sections[i].BonusAtEnd = UnityEngine.Random.value > 0.5f;
            }

            Array.Sort<HitSectionData>(Sections, (HitSectionData first, HitSectionData second) =>
                {
                    // The comparer returns the sign instead of casting the difference, since
                    // casting a difference such as 0.3 to int would give 0 and call unequal keys
                    // equal.
                    float result = first.Position - second.Position;

                    if (result == 0)
                        return 0;
                    else if (result > 0)
                        return 1;
                    else
                        return -1;
                });

            if (UnityEngine.Random.value > 0.5f)
            {
                RandomizeOneAfterAnother(totalWidth);
            }
            else
            {
                RandomizeInSlots(totalWidth);
            }
        }

        /// <summary>
        /// For example, with three 40-degree sections the space is 360 - 30 - 20 = 310, so each
        /// slot is about 103.3 degrees and has 103.3 - 50 = 53.3 free.
        /// </summary>
        private void RandomizeInSlots(float totalWidth)
        {
            // Half of the last section's width is reserved so the final section's far edge stays
            // within the dial.
            float space = 360 - MIN_BEGINING_OFFSET - Sections[Sections.Length - 1].Width * 0.5f;

            float[] spacePerSections = new float[Sections.Length];
            float[] freeSpace = new float[Sections.Length];

            float spaceDivided = space / Sections.Length;

            for (int i = 0; i < spacePerSections.Length; i++)
            {
                spacePerSections[i] = spaceDivided;
            }

            RecalculateFreeSpace(ref spacePerSections, ref freeSpace);

            for (int i = 0; i < spacePerSections.Length; i++)
            {
                if (freeSpace[i] < 0)
                {
                    // The loop runs at most 1000 times and continues only while
                    // IsFreeSpaceAvailable holds for this slot's shortfall.
                    for (int maxCycles = 1000; IsFreeSpaceAvailable(ref freeSpace, freeSpace[i]) && maxCycles > 0; --maxCycles)
                    {
                        TryToGetFreeSpace(ref spacePerSections, ref freeSpace, i);
                        RecalculateFreeSpace(ref spacePerSections, ref freeSpace);
                    }

                    // If the slot is still too small, the whole slot layout is abandoned in favor
                    // of the sequential layout, which recomputes every position.
                    if (freeSpace[i] < 0)
                    {
                        RandomizeOneAfterAnother(totalWidth);
                        return;
                    }
                }
            }

            RecalculateFreeSpace(ref spacePerSections, ref freeSpace);

            for (int i = 0; i < Sections.Length; i++)
            {
                // The start offset plus all earlier slots gives this slot's start. Adding half the
                // width centers the section, and a random share of the slot's free space shifts it
                // inside the slot.
                Sections[i].Position = MIN_BEGINING_OFFSET + SumSectionsSpaces( ref spacePerSections, i) + Sections[i].Width * 0.5f + UnityEngine.Random.Range(0, freeSpace[i]);
            }
        }

        private float SumSectionsSpaces(ref float[] spacesPerSections, int index)
        {
            float result = 0;

            for (int i = 0; i < index; i++)
            {
                result += spacesPerSections[i];
            }

            return result;
        }

        /// <summary>
        /// Free space is the slot size minus the section width and its MIN_SPACE gap, so a negative
        /// value means the section does not fit.
        /// </summary>
        private void RecalculateFreeSpace(ref float[] spacesPerSections, ref float[] freeSpacePerSections)
        {
            for (int i = 0; i < spacesPerSections.Length; i++)
            {
                freeSpacePerSections[i] = spacesPerSections[i] - (Sections[i].Width + MIN_SPACE);
            }
        }

        private void TryToGetFreeSpace(ref float[] spacesPerSections, ref float[] freeSpacePerSections, int index)
        {
            // The shortfall is split evenly over the slots that have free space. Each slot that
            // stays positive after giving its share moves it to the short slot. When no slot has
            // free space, the float division gives infinity and nothing moves.
            float required = -freeSpacePerSections[index];
            float requiredByFree = required / CountSectionsWithFreeSpace(ref freeSpacePerSections);

            for (int i = 0; i < spacesPerSections.Length; i++)
            {
                if (freeSpacePerSections[i] - requiredByFree > 0)
                {
                    spacesPerSections[i] -= requiredByFree;
                    spacesPerSections[index] += requiredByFree;
                }
            }
        }

        private int CountSectionsWithFreeSpace(ref float[] freeSpacePerSections)
        {
            int counter = 0;

            for (int i = 0; i < freeSpacePerSections.Length; i++)
            {
                if (freeSpacePerSections[i] > 0)
                    ++counter;
            }

            return counter;
        }

        /// <summary>
        /// The sum includes the short slot's own negative entry.
        /// </summary>
        private bool IsFreeSpaceAvailable(ref float[] freeSpacePerSections, float requiredFreeSpace)
        {
            float currentFreeSpace = 0;

            for (int i = 0; i < freeSpacePerSections.Length; i++)
            {
                currentFreeSpace += freeSpacePerSections[i];
            }

            return currentFreeSpace >= requiredFreeSpace;
        }

        /// <summary>
        /// For example, with two 40-degree sections, totalWidth is 100 and the slack is 360 - 100 -
        /// 60 - 20 = 180. The first section gets a random lead-in of up to 135.
        /// </summary>
        private void RandomizeOneAfterAnother(float totalWidth)
        {
            float space = 360 - totalWidth - MIN_BEGINING_OFFSET * 2 - Sections[Sections.Length - 1].Width * 0.5f;

            float value = UnityEngine.Random.Range(0, space * 0.75f);

            Sections[0].Position = value + MIN_BEGINING_OFFSET + Sections[0].Width * 0.5f;
            space = space - value;

            for (int i = 1; i < Sections.Length; i++)
            {
                // Each gap is drawn from the slack that remains, so the gaps added together never
                // use more than the initial slack.
                value = UnityEngine.Random.Range(0, space);
                space = space - value;
                // The next center equals the previous center plus half its width, the MIN_SPACE
                // gap, the random gap and half of this section's width.
                Sections[i].Position = Sections[i - 1].Position + Sections[i - 1].Width * 0.5f + MIN_SPACE + value + Sections[i].Width * 0.5f;
            }
        }
        #endregion
        #endregion
    }
}
