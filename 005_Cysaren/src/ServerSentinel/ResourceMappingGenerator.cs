/*
 * Generate accepts a type and a path and returns without doing anything.
 */
using System;

namespace Cysaren.ServerSentinel
{
	public static class ResourceMappingGenerator
	{
		public static void Generate(Type pType, string pPath) { }
	}
}
