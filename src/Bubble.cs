using System.Collections;
using UnityEngine;

/// <summary>
/// A bubble; ThrowBall sets its flags when it is fired.
/// </summary>
public class Bubble : MonoBehaviour
{
    public bool firstThrow;
    public bool firstHit;

    /// <summary>
    /// Takes a launched bubble out of play three seconds after it is fired.
    /// </summary>
    public IEnumerator DeActivateBubble()
    {
        yield return new WaitForSeconds(3f);
        gameObject.SetActive(false);
    }
}
