/*
 * Declares an attribute that takes a type and stores nothing.
 */
using UnityEngine;
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
	public MonoPInvokeCallbackAttribute(Type type) {}
}
