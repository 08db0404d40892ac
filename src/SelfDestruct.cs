/*
 * Destroys its own GameObject one second after each time the component is enabled, using a
 * coroutine started in OnEnable.
 */
using MoreMountains.NiceVibrations;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.Advertisements;
using System.Security.Cryptography.X509Certificates;

public class SelfDestruct : MonoBehaviour
{

    private void OnEnable()
    {
        StartCoroutine(SelfDestruction());
    }

    IEnumerator SelfDestruction()
    {

        yield return new WaitForSeconds(1f);
        Destroy(transform.gameObject);
    }

}
