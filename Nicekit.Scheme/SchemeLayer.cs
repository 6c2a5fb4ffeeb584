using System;
using System.Collections;

namespace Nicekit.Scheme
{
	/// <summary>
	/// A layer of a SchemeControlArray: its objects, drawn in the order they were added.
	/// </summary>
	public class SchemeLayer
	{
		internal ArrayList objects = new ArrayList();

		internal SchemeLayer(string theId)
		{
			Id = theId;
		}

		public string Id { get; }

		public int Count
		{
			get { return objects.Count; }
		}

		public void deleteSchemeObject(SchemeObject theObject)
		{
			objects.Remove(theObject);
		}
	}
}
