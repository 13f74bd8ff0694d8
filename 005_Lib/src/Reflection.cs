/*
 * These late-bound helpers reach members of an object by name through Type.InvokeMember.
 * SetProperty and GetProperty catch any failure and log it under the BladExcelConnector category,
 * and GetProperty then returns null. InvokeMethod and GetItem let exceptions reach the caller.
 */
using System;
using System.Reflection;
using Lib.LogObjects;

namespace Lib
{
	public static class Reflection
	{		
		public static object InvokeMethod(object obj, string name, params object[] args)
		{
			return obj.GetType().InvokeMember( name, BindingFlags.InvokeMethod, null, obj, args);
		}

		public static void SetProperty(object obj, string name, object value)
		{
			try
			{
				obj.GetType().InvokeMember(name, BindingFlags.SetProperty, null, obj, new[] {value});
			}
			catch (Exception exc)
			{
				Log.Add(typeof(Reflection), Kategoria.BladExcelConnector, 
					string.Format("SetProperty({0},{1},{2})", obj, name, value), exc);
			}
		}

		public static object GetProperty(object obj, string name, params object[] args)
		{
			try
			{
				if (!name.Contains("."))
					return obj.GetType().InvokeMember(name, BindingFlags.GetProperty, null, obj, args);

				// A dotted path is walked one segment at a time: for "A.B.C", A is read from obj,
				// B is read from that result, and args are passed only when reading C.
				string[] fields = name.Split('.');           
				for (int i = 0; i < fields.Length - 1; ++i)
					obj = obj.GetType().InvokeMember(fields[i], BindingFlags.GetProperty, null, obj, null);
	             
				return obj.GetType().InvokeMember(fields[fields.Length-1], BindingFlags.GetProperty, null, obj, args);
			}
			catch (Exception exc)
			{				
                // Failures on these three names are not logged, though null is still returned.
                if (name != "PrintArea" && name != "DirectDependents" && name != "RefersToRange")
				    Log.Add(typeof(Reflection), Kategoria.BladExcelConnector, 
					    string.Format("GetProperty({0},{1})", obj, name), exc);	
				return null;
			}			
		}

		public static object GetProperty(object obj, string name)
		{
			return GetProperty(obj, name, null);
		}

		public static object GetItem(object obj, object itemIndex)
		{
			return obj.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, obj, new[] { itemIndex });
		} 
	}
}
