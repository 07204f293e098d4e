using System;
using System.Runtime.InteropServices;
using Interlayer;

// Mono's Windows Forms measures fonts through libgdiplus, which crashes when two test classes
// create combo boxes at the same time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Interlayer.Tests
{
	/// <summary>
	/// Native memory as the program hands it to the pages.
	/// </summary>
	internal static unsafe class Native
	{
		public static T* Alloc<T>() where T : unmanaged
		{
			T* block = (T*)Marshal.AllocHGlobal(sizeof(T));
			*block = default(T);
			return block;
		}

		public static char* Text(string text)
		{
			return (char*)Marshal.StringToHGlobalUni(text);
		}

		public static CFDObjectInfo* Named(string name, int maxNameLength)
		{
			CFDObjectInfo* info = Alloc<CFDObjectInfo>();
			info->m_szName = Text(name);
			info->m_nMaxNameLength = maxNameLength;
			return info;
		}

		public static CILTreeElement Element(void* info)
		{
			return new CILTreeElement { m_pObject = (IntPtr)info };
		}
	}
}
