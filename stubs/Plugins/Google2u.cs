// Stand-in for the Google2u runtime base types (the spreadsheet importer is not here): the interfaces
// its generated rows and databases implement, and the component base that they fill row by row.
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public interface IGoogle2uRow
	{
	}

	public interface IGoogle2uDB
	{
	}

	public abstract class Google2uComponentBase : MonoBehaviour
	{
		public abstract void AddRowGeneric(List<string> input);
		public abstract void Clear();
	}
}
