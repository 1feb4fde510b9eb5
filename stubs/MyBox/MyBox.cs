// Stand-in for the MyBox toolkit (namespace MyBox): MenuScene.cs only imports the namespace.
namespace MyBox
{
}
