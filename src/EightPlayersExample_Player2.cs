using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// A player on the raft: power-ups change its weight and hit force, and falling into the sea
    /// takes it out of the game.
    /// </summary>
    public class EightPlayersExample_Player2 : MonoBehaviour
    {
        public float playerWeight = 1;
        public float hitForce = 1;

        void Update()
        {
            if (transform.position.y < 0)
            {
                Float raft = FindObjectOfType(typeof(Float)) as Float;
                raft.playerCount--;
                Destroy(gameObject);
            }
        }
    }
}
