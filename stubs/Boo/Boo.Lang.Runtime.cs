// Stand-in for the Boo.Lang runtime, which no registry here serves: several scripts say
// `using Boo.Lang.Runtime;` and call nothing in it, so the namespace is declared and holds nothing.
namespace Boo.Lang.Runtime
{
}
