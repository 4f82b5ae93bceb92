/*
 * Holds one object result in ReturnValue and drops that reference on Dispose or finalization, with
 * m_disposed making the clearing happen once.
 */
using System;

public class OutParam : IDisposable
{
    public object ReturnValue;

    private bool m_disposed = false;

    #region IDisposable

    public void Dispose()
    {
        Dispose(true);
        // The finalizer would only repeat the cleared work, so it is skipped after an explicit
        // Dispose.
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        if (!m_disposed)
        {
            ReturnValue = null;
            m_disposed = true;
        }
    }

    ~OutParam()
    {
        Dispose(false);
    }

    #endregion
}
