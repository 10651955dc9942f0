/*
 * Static string keys that name the quit and clear-data dialogs and the yes or no result each
 * returns.
 */
using UnityEngine;

public class AlertDialogMessages {
    public static string DIALOG_QUIT   = "dg-quit";
    public static string DIALOG_CLEAR_DATA   = "dg-clear-data";
}

public class AlertDialogResultMessages {
    public static string DIALOG_RESULT_YES   = "dg-result-yes";
    public static string DIALOG_RESULT_NO   = "dg-result-no";
}
