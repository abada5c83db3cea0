/*
 * Stand-in for UnityScript's runtime helpers that the decompiled scripts call.
 */
using System;

namespace UnityScript.Lang {

public static class Extensions {
	public static int get_length(Array a) { return a.Length; }
}
}
