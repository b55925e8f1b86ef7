/*
 * Serializable settings for one level: id, star unlock cost, name and two goal times, read by the
 * menu scripts.
 */
using UnityEngine;
using System;

[System.Serializable]
public struct Level
{
    public int id;

    public int starsToUnlock;

    public string name;

    public float goalTime;

    public float keyModeGoalTime;
}
