// Stand-in for NGUI's SpringPosition: only the component, so scripts can find and disable it; it moves nothing.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
