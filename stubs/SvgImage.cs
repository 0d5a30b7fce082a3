// Stand-in for DevExpress.Utils.Svg.SvgImage, which the registry here does not serve: a plain
// type that the resource reader builds from the resource's stream.
using System.IO;

namespace DevExpress.Utils.Svg
{
	public class SvgImage
	{
		public SvgImage(Stream stream)
		{
		}
	}
}
