#if UNITY_IOS || UNITY_ANDROID
#define SIMPLE_JSON_NO_LINQ_EXPRESSION
#endif

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
#if !SIMPLE_JSON_NO_LINQ_EXPRESSION
using System.Linq.Expressions;
#endif
using UnityEngine;

namespace SimpleJson
{
    [GeneratedCodeAttribute("simple-json", "1.0.0")]
    public interface IJsonSerializerStrategy
    {
		[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "Need to support .NET 2")]
		bool TrySerializeNonPrimitiveObject(object input, out object output);
        object DeserializeObject(object value, Type type);
    }
} // namespace SimpleJson
