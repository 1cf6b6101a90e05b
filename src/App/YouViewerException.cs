/*
 * Assembly-internal, non-inheritable exception type, constructed with or without a message.
 */
using System;

namespace App
{
	internal sealed class YouViewerException : Exception
	{
		internal YouViewerException()
		{
		}

		internal YouViewerException(string message) : base(message)
		{
		}
	}
}
