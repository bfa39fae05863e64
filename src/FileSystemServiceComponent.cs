/*
 * Stores the file system service, unique within the framework context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro.Framework.FileSystem;
using CatQuest.Data;

[Framework]
[Unique]
public class FileSystemServiceComponent : IComponent
{
    public IFileSystem value;
}
