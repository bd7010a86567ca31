// Stand-in for Unity's cross-platform input (Standard Assets): virtual axes and named buttons that
// on-screen controls write and the game reads.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public class VirtualAxis
        {
            float value;
            public VirtualAxis(string name) { this.name = name; }
            public string name { get; }
            public void Update(float value) => this.value = value;
            public float GetValue => value;
            public void Remove() { if (axes.TryGetValue(name, out var a) && a == this) axes.Remove(name); }
        }

        /// <summary>
        /// A second axis with a name already in use replaces the first here; Standard Assets logs
        /// an error and keeps the first.
        /// </summary>
        public static void RegisterVirtualAxis(VirtualAxis axis) => axes[axis.name] = axis;
        public static float GetAxis(string name) => axes.TryGetValue(name, out var a) ? a.GetValue : 0;

        public static void SetButtonDown(string name) => buttonsDown.Add(name);
        public static void SetButtonUp(string name) => buttonsDown.Remove(name);
        public static bool GetButton(string name) => buttonsDown.Contains(name);
    }

    public class ButtonHandler : MonoBehaviour
    {
        public string Name;
        public void SetDownState() => CrossPlatformInputManager.SetButtonDown(Name);
        public void SetUpState() => CrossPlatformInputManager.SetButtonUp(Name);
    }
}
