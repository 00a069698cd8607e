/*
 * Shows the versus panel, waits the given seconds, then destroys its game object; as an iterator
 * it must be run with StartCoroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Story
{
    public class VsScreen : MonoBehaviour
    {
        public Image PlayerPotrait;
        public Image OpponentPotrait;

        public IEnumerator AnimatePortraitsAndDie(float delay)
        {
            gameObject.SetActive(true);

            yield return new WaitForSeconds(delay);

            Destroy(gameObject);
        }
    }
}
