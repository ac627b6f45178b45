/*
 * Counts down whole seconds from GAME_TIME once StartTimer is called, shows m:ss in timerText, and
 * raises OnGameEnded when time runs out. A static instance set in Awake gives other code access.
 * Pause, AddTime and ForceEndGame change the countdown while it runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace velrovik
{
    public class GameTimer : MonoBehaviour
    {
        public event System.Action OnGameEnded;
        private static GameTimer instance = null;

        [SerializeField] private Text timerText;
        [SerializeField] float GAME_TIME = 60;


        float timeLeft;
        float timeSinceLast;
        bool gameEnded;
        bool gameStarted = false;
        bool paused;

        private void Awake()
        {
            // The last GameTimer to wake becomes the shared instance.
            instance = this;
            timeLeft = GAME_TIME;
            timeSinceLast = 0;
            gameEnded = false;
            UpdateTimer();
        }

        private void Update()
        {
            if (gameEnded || !gameStarted || paused)
                return;
            timeSinceLast += Time.deltaTime;
            if (SecondPassed())
            {
                timeLeft--;
                // Resetting to 0 instead of subtracting 1 drops the leftover fraction, so each
                // tick takes at least one second.
                timeSinceLast = 0;
                UpdateTimer();
            }
            // GameEnded also sets gameEnded, so the event fires in the frame timeLeft reaches 0
            // and Update returns early after that.
            if (GameEnded())
            {
                Debug.Log("Game ended");
                if (OnGameEnded != null)
                    OnGameEnded();
            }
        }

        bool SecondPassed()
        {
            return timeSinceLast >= 1;
        }

        public bool GameEnded()
        {
            gameEnded = timeLeft <= 0;
            return gameEnded;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        public void StartTimer()
        {
            gameStarted = true;
        }

        public void SetGameEnded()
        {
            // Stops the countdown without raising OnGameEnded.
            gameEnded = true;
        }

        public void AddTime(float time)
        {
            timeLeft += time;
        }

        public void ForceEndGame()
        {
            // Leaves two ticks, so the game ends about two seconds later through the usual path.
            timeLeft = 2;
        }

        void UpdateTimer()
        {
            if (timeLeft >= 0)
            {
                int minutes = (int)timeLeft / 60;
                // Example: 65 s gives minutes 1 and remainder 5, shown as 1:05; 75 s shows 1:15.
                if (timeLeft - (minutes * 60) < 10)
                {
                    timerText.text = minutes + ":0" + (timeLeft - (minutes * 60));
                }
                else
                {
                    timerText.text = minutes + ":" + (timeLeft - (minutes * 60));
                }
            }
        }

        public static GameTimer GetInstance()
        {
            return instance;
        }
    }
}
