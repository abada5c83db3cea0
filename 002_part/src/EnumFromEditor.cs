/*
 * Attribute that carries a type name given to its constructor.
 */
using System;

public class EnumFromEditor : Attribute
{
    public string TypeName;

    public EnumFromEditor(string TypeName)
    {
        this.TypeName = TypeName;
    }
}
