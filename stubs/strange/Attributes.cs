// StrangeIoC stand-in: the [Inject] and [PostConstruct] attributes (global namespace, as src uses them without a using).
using System;

/// <summary>Marks a property that the injection binder fills; the name, when given, picks a named binding.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
    public object name { get; private set; }

    public InjectAttribute()
    {
    }

    public InjectAttribute(object name)
    {
        this.name = name;
    }
}

/// <summary>Marks a method called once the injection binder has filled every [Inject] property.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute
{
}
