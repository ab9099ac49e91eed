// Stand-in for Vectrosity's VectorLine (the line-drawing plug-in is not here): the game only keeps
// references to lines; nothing is drawn.
namespace Vectrosity
{
	public class VectorLine
	{
	}
}
