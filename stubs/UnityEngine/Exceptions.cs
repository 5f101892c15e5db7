// Stand-in for Unity's exception types (Unity engine).
using System;

namespace UnityEngine {

	public class UnityException : Exception {
	}

	public class MissingReferenceException : SystemException {
		public MissingReferenceException(string message) : base(message) { }
	}
}
