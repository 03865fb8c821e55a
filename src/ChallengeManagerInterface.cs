/*
 * Provides one shared instance, via SingletonForScripts, with a challenge-registration entry
 * point.
 */
using UnityEngine;

public class ChallengeManagerInterface :  SingletonForScripts<ChallengeManagerInterface>
{

    public void registerForChallenge(GameObject obj)
    {
    }
 }
