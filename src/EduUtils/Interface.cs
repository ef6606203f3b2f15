using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// Base of every game: die ends the game with its result, 1 won and 0 lost.
    /// </summary>
    public class MainGameScript : MonoBehaviour
    {
        public bool gameIsDead { get; private set; }

        public void die(int result)
        {
            gameIsDead = true;
            Debug.Log(result == 1 ? "GAME OVER: won" : "GAME OVER: lost");
        }
    }
}
