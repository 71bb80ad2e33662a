/*
 * A plain stand-in for Visual Studio, which does not run here: it loads the real Connect as the
 * host does and runs one command on a file and its selected text.
 */
using System;
using System.IO;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using FortranCodeNavAddIn;

/// <summary>
/// One proxy type serves every DTE object the add-in uses; AddNamedCommand here only prints and
/// returns null, where Visual Studio registers and returns a new Command.
/// </summary>
public class Host : DispatchProxy
{
    private static string file, selectedText;
    private static int caret;

    public static void Main(string[] args)
    {
        (file, selectedText, caret) = (args[0], args[1], 0);
        var connect = new Connect();
        Array custom = new object[0];
        connect.OnConnection(Create<DTE2, Host>(), default, Create<AddIn, Host>(), ref custom);
        vsCommandStatus status = default;
        object variant = null;
        var handled = false;
        connect.QueryStatus(args[2], default, ref status, ref variant);
        connect.Exec(args[2], default, ref variant, ref variant, ref handled);
        Console.WriteLine($"status: {status}\ncaret: " + (caret == 0 ? "not moved" : File.ReadAllText(file)[(caret - 1)..].Split('\n')[0]));
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        switch (method.Name)
        {
            case "get_Commands": return Create<Commands, Host>();
            case "get_ActiveDocument": return Create<Document, Host>();
            case "get_Selection": return Create<TextSelection, Host>();
            case "get_FullName": return file;
            case "get_Text": return selectedText;
            case "MoveToAbsoluteOffset": caret = (int)args[0]; return null;
            case "AddNamedCommand": Console.WriteLine($"command: {args[1]}: {args[2]}"); return null;
            default: throw new NotImplementedException(method.Name);
        }
    }
}
