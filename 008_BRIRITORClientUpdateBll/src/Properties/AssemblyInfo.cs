using System.Runtime.CompilerServices;

// The shared build does not generate assembly attributes (GenerateAssemblyInfo is false), so the
// test assembly is named here.
[assembly: InternalsVisibleTo("BRIRITOR.Tests")]
