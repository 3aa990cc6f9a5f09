using System;
using System.IO;
using LanveNo.Common;

namespace LanveNo.Examples
{
    /// <summary>
    /// mono Examples.exe common FOLDER PASSWORD — compresses FOLDER into a password-protected 7z
    /// archive and restores it into FOLDER.restored.
    /// mono Examples.exe data — adds a module with its captions through the business layer and lists
    /// the modules, on the database that tools/start.sh starts.
    /// mono Examples.exe wcf PORT — starts the central server's stand-in on 127.0.0.1:PORT, signs in
    /// through WCFBaseClient and calls GetModuleByName through WCFCustomMethod.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "common":
                    byte[] archive = CompressionHelper.CompressDirToBytes(args[1], args[2]);
                    Console.WriteLine("{0}: {1} bytes compressed", args[1], archive.Length);
                    CompressionHelper.DeCompressBytesToDir(archive, args[1] + ".restored", args[2]);
                    foreach (string file in Directory.GetFiles(args[1] + ".restored", "*", SearchOption.AllDirectories))
                        Console.WriteLine("restored {0} ({1} bytes)", file, new FileInfo(file).Length);
                    return 0;
                case "data":
                    var modules = new BLL.Module();
                    string name = "Example_" + Guid.NewGuid().ToString("N").Substring(0, 8);
                    modules.Add(new Model.Module { ModuleName = name, ModuleType = 1, Enabled = true },
                        new[] { new Model.ModuleLang { ModuleName = name, Language = "zh-CN", ModuleCaption = "示例模块" },
                                new Model.ModuleLang { ModuleName = name, Language = "en-US", ModuleCaption = "Example" } });
                    foreach (System.Data.DataRow row in modules.GetModuleData("zh-CN", "").Tables[0].Rows)
                        Console.WriteLine("{0}  {1}  type {2}", row["ModuleName"], row["ModuleCaption"], row["ModuleType"]);
                    return 0;
                case "wcf":
                    string address = "http://127.0.0.1:" + args[1] + "/LanveNo";
                    CenterServer.CenterServer server;
                    using (System.ServiceModel.ServiceHost host = CenterServer.CenterServer.Open(address, out server))
                    using (WCFShare.WCFBaseClient client = new WCFShare.WCFBaseClient(address))
                    {
                        server.SetReply("GetModuleByName", new Model.Module { ModuleName = "地图" });
                        Console.WriteLine("signed in, token {0}", client.Login("admin", "admin").TokenID);
                        Model.Module module = new WCFShare.WCFCustomMethod(client).GetModuleByName("地图");
                        Console.WriteLine("GetModuleByName -> {0}", Utils.Json.ObjToJsonString(module));
                    }
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Examples.exe common FOLDER PASSWORD | data | wcf PORT");
                    return 2;
            }
        }
    }
}
