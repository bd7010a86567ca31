/*
 * Destroys its GameObject once it is more than 100 units from GameManager.Instance.playerHead. The
 * coroutine checks every 2 seconds instead of every frame, and the loop ends with the object,
 * because destroying an object stops its coroutines.
 */
using UnityEngine;
using System.Collections;

public class destroyRemote : MonoBehaviour
{
    private float sqrMagnitudeToPlayer;

    private Transform player;

    void Start()
    {
        player = GameManager.Instance.playerHead;
        StartCoroutine(CheckPlayerDistance());
    }

    IEnumerator CheckPlayerDistance()
    {
        while (true)
        {
            if (Vector3.Distance(transform.position ,player.transform.position ) >  100)
            {
                Destroy(gameObject);
            }

            yield return new WaitForSeconds(2.0f);
        }
    }
}
