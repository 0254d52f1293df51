/*
 * Lets a progress node reach its execute record, parent node and child nodes.
 */
using System.Collections.Generic;

namespace EvvaNex.Business
{
    public interface IHasProgressChildren
    {
        BackupStorageExecutes Execute { get; set; }
        BackupStorageProgress Parent { get; set; }
        IList<BackupStorageProgress> Children { get; }
    }
}
