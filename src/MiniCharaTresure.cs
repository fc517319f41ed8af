/*
 * Adds two scene object slots to MiniChara without any new behaviour.
 */
using UnityEngine;

public class MiniCharaTresure : MiniChara {
    public GameObject m_time;
    public GameObject m_message;
}
