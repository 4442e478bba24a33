using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class delegates : MonoBehaviour {

	private Func<int,int> del = x => x * x; //Declaration for delegate returns int and takes int
	
	private Action<int> act = x => Debug.Log("x: " + x);//Declaration for delegate returns void and takes int
	
	//standard delegate for events
	public delegate void square(); //Declaratino for event handling. (Function type is void and we use square as UID.
	
	public static event square sqr; //Declaration of square
	
	private Predicate<int> pre = x => x > 2; //Declaration of delegate returning bool and takes int
	//it is used for finding objects (it takes function as parameter, and it determines which of them to return
	//For example: GreaterThan5 returns true if the lenght of string "x" is greater then 2
	private Predicate<string> GreaterThan5 = delegate(string x)
	{
		return x.Length > 2;
	};
	
	private Dictionary<string,bool> dict = new Dictionary<string,bool>()
    {
        {"nina",true},
        {"pablo",false},
        {"mama",true},
        {"tata",true}
    };
	private List<string> test = new List<string>();
	
	// Use this for initialization
	void Start () {
		//studid foreach to find all keys in dict where value is false
		//then writes them into the list (test)
		foreach(KeyValuePair<string,bool> kv in dict)
		{
			if(kv.Value == false)
			{
				test.Add(kv.Key);
			}
		}
		//loops through the list and outputs each instace of the string in the console
		foreach(string s in test)
		{
			Debug.Log(s);
		}
		
		//linq version....
		//Count is function similar to lenght. It cuonts the number of entries where value == true
		Debug.Log(dict.Count(D => D.Value == true).ToString());
		
		//better linq: it does it in on lineand writes to IEnumerable not string
		IEnumerable<string> x = from y in dict where y.Value == true select y.Key;
		
		
		//Countdown of 10 seconds with progress reports
		gameObject.AddComponent<Countdown>().StartCountdown(10, new System.Action(OnFinished),.5f, new System.Action<float> (OnProgress));
		
		//Very basic list.. no linq
		List<string> MyList = new List<string>();
		MyList.Add("Nina");
		MyList.Add("Pablo");
		MyList.Add("Rosa");
		MyList.Add("Gregory");
		
		string a = MyList.Find(GreaterThan5); //Find -> iterates through the list and returns first instance of object which conforms with delegate
		//The second List -> finds every instanc which confroms with delegate
		List<string> b = MyList.FindAll(GreaterThan5);
		//loops through the "b" List and outputs the instances
		foreach(string q in b)
		{
			Debug.Log("w: " + q);
		}
		
		//Dynamic funciton
		//we use delegates to decouple methodes.
		
		//p is parameter for delegates
		int p = 1;
		if(pre(p))
		{
		Debug.Log("Act now!");
		//act delegate is invoked //calls a function without actually referencing it
		act(p);
		}
	}
	
	void OnFinished()
	{
		Debug.Log("OnFinished");
	}
	
	void OnProgress(float p)
	{
		Debug.Log("progress report: " + p.ToString());
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	//the class extends from monoBehaviour and MonoBehaviour does not have Constructure.. so we clone a static method which is allwas living inside the memory
	public static void SqrEvent(){
		//1.invoke custom event
		//2.any class that subscribes to that event will be called

		if(sqr != null)
		{
			sqr();
			Debug.Log("Event fired");
		}
		
	}
}
