/*
 * The entry point marks the runtime as a console application and runs the client. Any exception
 * that escapes is printed as its class name and message instead of ending the process.
 */
using client.Units;
using Borland.Vcl.Units;
using Borland.Delphi.TextOutput;
using Borland.Delphi;
using Borland.Delphi.Units;
namespace e_client.Units {
public sealed class e_client {
  public static void Main()
   {
     Run();
   }
  public static void Run()
   {
     Borland.Delphi.Units.System.IsConsole =true;
    try
     {
       client.Units.client.Init(); 
    }
    catch (System.Exception e){

      Output.WriteWideString(TObjectHelper.ClassName(e),0).WriteWideString(": ",0).WriteWideString(e.Message,0).WriteLn();
    }
}

}
}
