/*
 * Asks the engine to cap the frame rate at 60 when the scene starts.
 */
using UnityEngine;

public class LimitFPS : MonoBehaviour
{
    private void Start()
    {
        Application.targetFrameRate = 60;
    }
}
