/*
 * Exposes a record's title and the editor type used for a task's parent.
 */
using System;

namespace Galsanex.Platform.Application
{
    public interface ITaskable
    {
        string GetTitle();
        System.Type TaskParentEditorType { get; }
    }
}
