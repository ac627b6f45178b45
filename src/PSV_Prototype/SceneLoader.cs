using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PSV_Prototype
{
    /// <summary>
    /// The game's scenes; each member's name is the scene's name.
    /// </summary>
    public enum Scenes
    {
        Scene0menu,
        Scene1cartoon,
        Scene2minigame1,
        Scene3Map,
        Scene4minigame2,
        Scene5cartoon,
        Scene6minigame3,
        Scene7cartoon,
        Scene8minigame4,
        Scene9cartoon,
        Scene10minigame5,
        Scene11shop
    }

    /// <summary>
    /// Switches between the game's scenes through SceneManager.
    /// </summary>
    public class SceneLoader
    {
        public enum TransitionMethod
        {
            Default
        }

        public static readonly SceneLoader Instance = new SceneLoader();

        public Scenes GetCurrentScene()
        {
            return (Scenes)Enum.Parse(typeof(Scenes), SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// A scene opened from the pause panel starts unpaused.
        /// </summary>
        public void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Default, float delay = -1f, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Time.timeScale = 1;
            AudioController.Pause(false);
            SceneManager.LoadScene(scene.ToString(), mode);
        }
    }
}
