// Replaces StrangeIoC's [Inject] attribute (global namespace): marks a property that the
// replacement's injector fills, optionally by name.
using System;

[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
	public readonly object name;

	public Inject()
	{
	}

	public Inject(object name)
	{
		this.name = name;
	}
}
