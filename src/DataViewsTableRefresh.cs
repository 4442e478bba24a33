/*
 * Repositions both tables as soon as this object is enabled, then again after a delay: the views
 * table after one second and the data table after one and a half seconds.
 */
using UnityEngine;
using System.Collections;

public class DataViewsTableRefresh : MonoBehaviour {
    public UITable dataViewsTable;
    public UITable dataTable;
	// Use this for initialization
	void OnEnable () {
        dataViewsTable.Reposition();
        dataTable.Reposition();
        StartCoroutine(RefreshTables());
	}
	IEnumerator RefreshTables()
    {
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        dataViewsTable.Reposition();
        yield return new WaitForSeconds(0.5f);
        dataTable.Reposition();
    }
    void Refresh()
    {
        dataTable.Reposition();
        dataViewsTable.Reposition();
    }

}
