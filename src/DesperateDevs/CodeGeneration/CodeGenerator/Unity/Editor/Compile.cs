/*
 * Empty internal class whose only member is a constructor that does nothing.
 */
namespace DesperateDevs.CodeGeneration.CodeGenerator.Unity.Editor
{
    internal class Compile
    {
        public Compile()
        {
        }
    }
}
