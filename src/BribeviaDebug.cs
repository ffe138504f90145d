/*
 * Defines static Log, LogError, LogWarning and LogException methods shaped like
 * UnityEngine.Debug's, but every body is empty, so any call here writes nothing and returns at
 * once.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class BribeviaDebug : MonoBehaviour
{

    public static void Log(object message) { }

    public static void Log(object message, UnityEngine.Object context) {

    }

    public static void LogError(object message) { }

    public static void LogError(object message, UnityEngine.Object context) { }

    public static void LogException(Exception exception) { }

    public static void LogError(Exception exception, UnityEngine.Object context) { }

    public static void LogWarning(object message) { }

    public static void LogWarning(object message, UnityEngine.Object context) { }
}
