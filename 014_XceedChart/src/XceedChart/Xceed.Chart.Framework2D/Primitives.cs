// The files of the shared object caches name the namespace Xceed.Chart.GraphicsCore.Primitives
// in their usings; it holds no type of its own.
namespace Xceed.Chart.GraphicsCore.Primitives
{
}
