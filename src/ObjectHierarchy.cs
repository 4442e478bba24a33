/*
 * Builds ordered Transform lists for the hierarchy menu. GetPath returns the target's
 * renderer-less ancestors followed by the target and its siblings. GetBrowsingPath returns every
 * ancestor, then the target, then its direct children.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectHierarchy {
	/// <summary>
	/// For use in the hierarchy GUI element in the Top Menu
	/// </summary>	
	public static List<Transform> GetPath(Transform target, bool showRoot) {
		
		if(target != null){
			
			List<Transform> list = new List<Transform>();
			
			// To make sure that we don't show anything above and beyond the current system's hierarchy
			Transform parent = target.parent;
			// lim ends up as the name of the topmost ancestor, so when showRoot is false the
			// upward walk stops before the root. It stays null when target has no parent.
			string lim = null;
			while(parent != null){
				lim = parent.name;
				parent = parent.parent;
			}
			
			// Keeps only the direct children of the parent: the target and its siblings. This
			// reverse and the final reverse cancel out, so siblings keep their hierarchy order
			// while ancestors come first. With no parent, only target itself passes the filter.
			Transform[] t = (target.parent != null ? target.parent : target).GetComponentsInChildren<Transform>();
			System.Array.Reverse (t);
			for(int i=0; i< t.Length; i++){
				if(t[i].parent == target.parent){
					list.Add(t[i]);
				}
			}
			
			parent = target.parent;
			if(showRoot){
				// The walk also stops at the first ancestor that has a renderer, so only
				// renderer-less grouping nodes are added.
				while(parent != null && !parent.renderer){
					list.Add (parent);
					parent = parent.parent;
				}
			}else{
				while(parent != null && parent.name != lim && !parent.renderer){
					list.Add (parent);
					parent = parent.parent;
				}
			}
			
			// Example: for root R > group G > target T with sibling S, showRoot false and no
			// renderers, the list becomes [G, T, S].
			list.Reverse ();
			
			return list;
		}
		return null;
	}
	public static List<Transform> GetBrowsingPath(Transform target, bool showRoot) {
		List<Transform> list = new List<Transform>();
		List<Transform> l = new List<Transform>();
		Transform p = null;
		
		// Collects ancestors from the nearest up to the root; the reverse then orders them root
		// first.
		for(p = target.parent; p != null; p = p.parent ){
			l.Add (p);
		}
		l.Reverse ();
		foreach(Transform t in l){
			list.Add (t);
		}
		list.Add (target);
		Transform[] t1 = target.GetComponentsInChildren<Transform>();
		foreach(Transform t in t1){
			if(target == t.parent){
				list.Add(t);
			}
		}
		
		// Drops the first entry: the topmost ancestor, or target itself when it has no parent. For
		// R > T with children C1 and C2, the result is [T, C1, C2].
		if(!showRoot) list.RemoveAt(0);
		
		return list;
	}
}
