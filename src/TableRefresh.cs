/*
 * Repositions two tables at Start, each only while its object is active, and runs the pass twice
 * within one frame.
 */
using UnityEngine;
using System.Collections;

public class TableRefresh : MonoBehaviour {
    public UITable tbl;
    public UITable mainTbl;
	// Use this for initialization
	void Start () {
        StartCoroutine(RefreshTables());
	}
    void TablesRefresh()
    {
        StartCoroutine(RefreshTables());
    }
	IEnumerator RefreshTables()
    {
        if(tbl.gameObject.active)
        tbl.Reposition();

        if(mainTbl.gameObject.active)
        mainTbl.Reposition();

        if (tbl.gameObject.active)
        tbl.Reposition();

        if(mainTbl.gameObject.active)
        mainTbl.Reposition();

        yield return null;

    }
}
