/*
 * Two kinds of task list: backup tasks and storage tasks.
 */
namespace EvvaNex.Common.Controls
{
    public enum TaskType
    {
        Backup,
        Storage
    }
}
