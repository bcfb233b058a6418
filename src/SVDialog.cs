using UnityEngine;

/// <summary>
/// Marks the root of a dialog that SVUIManager opened; OpenDialogs lists these.
/// </summary>
public class SVDialog : MonoBehaviour
{
}
