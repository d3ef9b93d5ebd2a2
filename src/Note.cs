using UnityEngine;

/// <summary>
/// Marks a hint note under the controller, which removes it.
/// </summary>
public class Note : MonoBehaviour
{
}
