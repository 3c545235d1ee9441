/*
 * Raises saved PlayerLevel by one, starting from 0 if unset.
 */
using UnityEngine;

public class PlayerLevelManager : MonoBehaviour
{
    public void ChangeNextLevel()
    {
        PlayerPrefs.SetInt("PlayerLevel", PlayerPrefs.GetInt("PlayerLevel") + 1);
    }
}
