// Gives the host programs (the example start and the tests) the engine's host-side internals.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Example")]
[assembly: InternalsVisibleTo("Tests")]
