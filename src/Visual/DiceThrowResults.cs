/*
 * Shows the thrown dice as clickable DiceElements scattered at random, non-overlapping spots
 * around screen center. Initialize creates one widget per DiceWidgets entry, each with the
 * matching player skin from BattleManager, then hides them. Show binds each widget to a DiceRoll,
 * scatters them and calls the callback at once, without waiting for any animation. Hide
 * deactivates the widgets before the base hide.
 */
using RallaLia.DiceBreaker.Core;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class DiceThrowResults : VisualElement
    {
        public GameObject DiceWidgetPrefab;
        public DiceElement[] DiceWidgets = new DiceElement[DiceBreakerRules.EQUIPMENT_SIZE];

        override public bool StartAsDeactivated
        {
            get { return true; }
        }

        public override void Initialize()
        {
            base.Initialize();
            CreateDices();
            Hide();
        }

        void CreateDices()
        {
            for (int i = 0; i < DiceWidgets.Length; i++)
            {
                // Widgets are created unparented and attached keeping their world pose, so the
                // random rotation survives.
                DiceWidgets[i] = Instantiate(DiceWidgetPrefab).GetComponent<DiceElement>();
                DiceWidgets[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.value * 360));
                DiceWidgets[i].transform.SetParent(gameObject.transform);
                GameObject diceSkin = Instantiate(SingleSceneSingleton<BattleManager>.Instance.PlayerDicesSkinsPrefabs[i]);
                // Layer 0 is set on the skin's root only.
                diceSkin.layer = 0;
                diceSkin.transform.SetParent(DiceWidgets[i].DiceSlot, false);
            }
        }

        /// <summary>
        /// dices needs at least as many entries as DiceWidgets; extra entries are ignored.
        /// </summary>
        public void Show(DiceRoll[] dices, System.Action callback = null)
        {
            gameObject.SetActive(true);
            for (int i = 0; i < DiceWidgets.Length; i++)
            {
                DiceWidgets[i].Dice = dices[i];
                DiceWidgets[i].gameObject.SetActive(true);
                // Indicators start off; DiceElement.Update turns them on for dice whose desired
                // value differs.
                DiceWidgets[i].SelectionIndicator.SetActive(false);
            }

            PositonDicesRandomly();

            if (callback != null)
            {
                callback();
            }
        }

        override public void Hide(System.Action callback = null)
        {
            for (int i = 0; i < DiceWidgets.Length; i++)
            {
                // Entries can still be null if Hide runs before CreateDices has filled the array.
                if (DiceWidgets[i])
                {
                    DiceWidgets[i].gameObject.SetActive(false);
                }
            }

            base.Hide(callback);
        }

        /// <summary>
        /// Rejection sampling: each die tries random points in a box around screen center until one
        /// is at least 2*rad from every die placed before it in this call.
        /// </summary>
        void PositonDicesRandomly()
        {
            ResetDicePositions();

            // rad is the prefab's collider radius plus 10%, so neighbouring dice keep a gap of at
            // least 0.2 radius.
            float rad = DiceWidgetPrefab.GetComponent<CircleCollider2D>().radius * 1.1f;
            // pos is the world point of the top-right screen corner and zero the world point of
            // the screen center, flattened to z = 0.
            var pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            var zero = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
            zero.z = 0;
            // Half-extents of the sampling box: one radius of margin in X and 2.5 radii in Y.
            var maxDistX = pos.x - zero.x - rad;
            var maxDistY = pos.y - zero.y - 2.5f * rad;

            for (int i = 0; i < DiceWidgets.Length; i++)
            {
                Vector3 tryPos;
                bool collides = true;
                // At most 2001 attempts; if all collide, the last tried point is used even though
                // it overlaps.
                int maxIteration = 2000;

                do
                {
                    Vector2 offSets = new Vector2(UnityEngine.Random.Range(-1, 1f), UnityEngine.Random.Range(-1, 1f));
                    // Y is shifted up by rad. With half-height 5 and rad 0.5, centers land between
                    // zero.y - 3.25 and zero.y + 4.25, leaving more room at the bottom.
                    tryPos = zero + new Vector3(offSets.x * maxDistX, offSets.y * maxDistY + rad, 0);
                    // The first die has nothing to collide with; for later dice the inner loop
                    // decides.
                    if (i == 0)
                    {
                        collides = false;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        if (Vector3.Distance(DiceWidgets[j].transform.position, tryPos) < 2 * rad)
                        {
                            collides = true;
                            break;
                        }
                        else
                        {
                            collides = false;
                        }
                    }

                    if (!collides)
                    {
                        break;
                    }
                }
                while (maxIteration-- > 0);

                DiceWidgets[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.value * 360));
                DiceWidgets[i].transform.position = tryPos;
            }
        }

        void ResetDicePositions()
        {
            for (int i = 0; i < DiceWidgets.Length; i++)
            {
                DiceWidgets[i].transform.position = new Vector3(-1000, -1000, 0);
            }
        }

    }
}
