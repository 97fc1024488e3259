using UnityEngine;

/// <summary>
/// Empty behaviour with no effect on the scene.
/// </summary>
public class Terrain2DRenderer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
