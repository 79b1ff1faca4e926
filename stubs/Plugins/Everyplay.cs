// Stand-in for the Everyplay gameplay-recording SDK: recording is supported or not from a setting
// (EVERYPLAY_SUPPORTED=1); it records nothing and only keeps whether it is recording.
using System;
using UnityEngine;

public static class Everyplay
{
    static bool recording, paused;
    public static bool IsRecordingSupported() => Environment.GetEnvironmentVariable("EVERYPLAY_SUPPORTED") == "1";
    public static bool IsRecording() => recording;
    public static void StartRecording() { recording = IsRecordingSupported(); paused = false; }
    public static void StopRecording() { recording = false; }
    public static void PauseRecording() { paused = recording; }
    public static void ResumeRecording() { paused = false; }
    public static void SetMetadata(string key, object value) { }
    public static void PlayLastRecording() => Debug.Log("[everyplay] play last recording");
}
