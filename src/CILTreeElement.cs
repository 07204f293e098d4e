using System;
using System.Collections.Generic;

namespace Interlayer
{
	/// <summary>
	/// A node of the program's object tree: its native structure and its child elements.
	/// </summary>
	public class CILTreeElement
	{
		public IntPtr m_pObject;

		public List<CILTreeElement> m_Children = new List<CILTreeElement>();
	}
}
