/*
 * Declares an empty serializable subclass of Systems with a no-argument constructor.
 */
using UnityEngine;

[System.Serializable]
public class AnatomySystems : Systems
{
	public AnatomySystems()
    {
    }
}
