/*
 * On Start, loads the simulation scene additively, so this scene's objects stay loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSimScene : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene("SimulationScene", LoadSceneMode.Additive);
    }
}
