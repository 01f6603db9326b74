/*
 * Holds a user's id, fixed at construction with no setter.
 */
using System;
using UnityEngine;

public class User
{
    public String UserId { get; }

    public User(string userId)
    {
        UserId = userId;
    }
}
