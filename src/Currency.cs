/*
 * Builds a type/value pair from a string array; null or short input keeps the defaults, and a bad
 * number is only logged.
 */
using System;
using UnityEngine;

public class Currency
{
	public string type;
	public float value;
	
	public Currency (string[] list)
	{
		try
		{
			if (list == null || list.Length < 2)
			{
				return;
			}
			
			type = list[0];
			value = Convert.ToSingle(list[1]);
		}catch (Exception ex){
			Debug.Log(ex.Message);
		}
	}
}
