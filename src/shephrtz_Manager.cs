/*
 * Empty component with no fields or methods.
 */
using UnityEngine;

public class shephrtz_Manager : MonoBehaviour
{
}
