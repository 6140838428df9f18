using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;

/// <summary>
/// Reports SQL Server Compact errors to the user.
/// </summary>
public static class SQLCEGen
{
    public static void ShowErrors(string Where, SqlCeException Err)
    {
        MessageBox.Show("Error in " + Where + ": " + Err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
    }
}
