/*
 * Interface for objects that offer a single parameterless Remove method.
 */
using UnityEngine;

public interface IRemovable {
	
	void Remove();
	
}
