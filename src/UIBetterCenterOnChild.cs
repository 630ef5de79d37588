using UnityEngine;

/// <summary>
/// Centering add-on for UIBetterGrid lists; RecordGenerator removes it from a grid before it lays
/// out a wrapped list.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Better Center Scroll View on Child")]
public class UIBetterCenterOnChild : MonoBehaviour
{
}
