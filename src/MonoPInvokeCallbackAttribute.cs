using System;

/// <summary>
/// Required modifier for cross-platform P/Invoke delegates.
/// More information: http://www.mono-project.com/archived/interop_with_native_code/
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
  // Constructor is required even though it is not used.
  public MonoPInvokeCallbackAttribute(Type type) { }
}
