// A stand-in for the Android device behind Unity's AndroidJavaObject: objects that keep the calls
// made on them. Nothing reaches a device; the activity prints the chooser it was asked to start.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;
        readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(new KeyValuePair<string, object[]>(methodName, args));
            if (className == "android.app.Activity" && methodName == "startActivity")
            {
                var chooser = (AndroidJavaObject)args[0];
                var intent = (AndroidJavaObject)chooser.Extra("android.intent.extra.INTENT");
                Console.WriteLine("startActivity: chooser \"" + chooser.Extra("android.intent.extra.TITLE") + "\", action " + intent.Last("setAction")[0] + ", type " + intent.Last("setType")[0]);
                foreach (object[] extra in intent.calls.Where(c => c.Key == "putExtra").Select(c => c.Value))
                {
                    Console.WriteLine("  " + extra[0] + ": " + extra[1]);
                }
            }
        }

        /// <summary>
        /// As Android's setters on an intent do, returns the object itself.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        object[] Last(string methodName) => calls.Last(c => c.Key == methodName).Value;

        object Extra(string key) => calls.Last(c => c.Key == "putExtra" && (string)c.Value[0] == key).Value[1];
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, string> constants = new Dictionary<string, string>
        {
            ["android.content.Intent.ACTION_SEND"] = "android.intent.action.SEND",
            ["android.content.Intent.EXTRA_SUBJECT"] = "android.intent.extra.SUBJECT",
            ["android.content.Intent.EXTRA_TITLE"] = "android.intent.extra.TITLE",
            ["android.content.Intent.EXTRA_TEXT"] = "android.intent.extra.TEXT",
        };
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>
        /// The Intent constants, with Android's values, and UnityPlayer.currentActivity.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            return (T)(object)constants[className + "." + fieldName];
        }

        /// <summary>
        /// Intent.createChooser(intent, title): a chooser intent that wraps the intent with its title.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            var chooser = new AndroidJavaObject("android.content.Intent");
            chooser.Call("setAction", "android.intent.action.CHOOSER");
            chooser.Call("putExtra", "android.intent.extra.INTENT", args[0]);
            chooser.Call("putExtra", "android.intent.extra.TITLE", args[1]);
            return (T)(object)chooser;
        }
    }
}
