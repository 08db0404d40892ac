using UnityEngine;

/// <summary>
/// Added by ThrowBall to a launched bubble's detector child.
/// </summary>
public class Gravitygravity : MonoBehaviour
{
}
