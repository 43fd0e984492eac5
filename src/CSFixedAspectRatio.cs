/*
 * Forces the attached camera to a 960:600 (1.6) aspect ratio in Awake, also in edit mode.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode()]
public class CSFixedAspectRatio : MonoBehaviour
{
    public float width = 960.0f;
    public float height = 600.0f;

    void Awake()
    {
        gameObject.GetComponent<Camera>().aspect = width / height;
    }
}
