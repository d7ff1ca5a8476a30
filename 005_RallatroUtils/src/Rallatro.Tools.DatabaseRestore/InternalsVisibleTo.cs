using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Rallatro.Tests")]
