/*
 * An empty MonoBehaviour; Program gives one to each garage section.
 */
using UnityEngine;

public class SelectedCarPanelControl : MonoBehaviour
{
}
