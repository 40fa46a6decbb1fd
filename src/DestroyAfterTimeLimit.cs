/*
 * Counts down m_TimeLimit seconds in fixed steps from Start and destroys its game object once the
 * time left goes below zero.
 */
using UnityEngine;

public class DestroyAfterTimeLimit : MonoBehaviour
{
    public float m_TimeLimit = 2f;

    private float m_TimeLeft;

    private void Start()
    {
        m_TimeLeft = m_TimeLimit;
    }

    private void FixedUpdate()
    {
        m_TimeLeft -= Time.fixedDeltaTime;

        if (m_TimeLeft < 0f)
        {
            Destroy(gameObject);
        }
    }
}
