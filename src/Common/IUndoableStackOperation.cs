/*
 * Extends AvalonEdit's undoable operation with Undo and Redo overloads that receive the UndoStack
 * running them.
 */
using System.Linq.Expressions;

namespace Common
{
    internal interface IUndoableStackOperation : ICSharpCode.AvalonEdit.Document.IUndoableOperation
    {
        void Undo(ICSharpCode.AvalonEdit.Document.UndoStack p0);

        void Redo(ICSharpCode.AvalonEdit.Document.UndoStack p0);
    }
}
