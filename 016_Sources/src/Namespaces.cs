// Namespaces that the files name in using directives but that hold no type.
namespace Xceed.Chart.Graphics2D.Text
{
}

namespace Xceed.Chart.Graphics2D.Effects
{
}

namespace Xceed.Chart.Core
{
}
