// Stand-in for the camera's MotionBlur image effect: there is no renderer, so it only carries
// its enabled flag.
using UnityEngine;

public class MotionBlur : MonoBehaviour {}
