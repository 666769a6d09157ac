namespace MIConvexHull
{
}
