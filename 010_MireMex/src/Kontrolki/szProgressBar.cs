/*
 * Adapts a WinForms ProgressBar to IPostepOperacji: the explicit interface members forward Show,
 * Invalidate, Minimum, Maximum and Value to the bar itself. Opis always reads as an empty string
 * and discards writes, and Close does nothing.
 */
using System.Windows.Forms;
using ExcelConnector;

namespace MireMex.Kontrolki;

public class szProgressBar : ProgressBar, IPostepOperacji
{
    private bool doNotClose;

    string IPostepOperacji.Opis
    {
        get
        {
            return "";
        }
        set
        {
        }
    }

    /// <summary>
    /// Only stored and returned here; nothing in this class reads it.
    /// </summary>
    public bool DoNotClose
    {
        get
        {
            return doNotClose;
        }
        set
        {
            doNotClose = value;
        }
    }

    public szProgressBar()
    {
    }

    void IPostepOperacji.Show()
    {
        Show();
    }

    void IPostepOperacji.Invalidate()
    {
        Invalidate();
    }

    void IPostepOperacji.Invalidate(bool a)
    {
        Invalidate(a);
    }

    int IPostepOperacji.Minimum
    {
        get
        {
            return base.Minimum;
        }
        set
        {
            base.Minimum = value;
        }
    }

    int IPostepOperacji.Maximum
    {
        get
        {
            return base.Maximum;
        }
        set
        {
            base.Maximum = value;
        }
    }

    int IPostepOperacji.Value
    {
        get
        {
            return Value;
        }
        set
        {
            Value = value;
        }
    }

    public void Close()
    {
    }
}
