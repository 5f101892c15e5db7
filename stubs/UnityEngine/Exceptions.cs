// Stand-in for Unity's exception types (Unity engine).
using System;

namespace UnityEngine {

	public class UnityException : Exception {
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception inner) : base(message, inner) { }
	}

	public class MissingReferenceException : SystemException {
		public MissingReferenceException() { }
		public MissingReferenceException(string message) : base(message) { }
		public MissingReferenceException(string message, Exception inner) : base(message, inner) { }
	}
}
