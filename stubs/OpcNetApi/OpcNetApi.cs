// Stand-in for the OPC Foundation OPC DA .NET API (OpcNetApi.dll + OpcNetApi.Com.dll; COM/DCOM,
// Windows only), only the members that 014's OPCHandler calls: an in-process OPC DA server. An item
// store is shared by every Server object connected to the same URL (keyed by URL text and item
// name); Write stores values there (so tests and device stand-ins seed values by writing) and Read
// returns them, or E_FAIL and a null value for an item never written. Connect can't tell whether
// anybody serves the URL, so it just connects. After Disconnect or CancelSubscription, calls on the
// subscription throw InvalidOperationException.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OpcCom
{
    public class Factory { }
}

namespace Opc
{
    public class URL
    {
        private readonly string text;

        public URL(string url) { text = url ?? string.Empty; }

        public override string ToString() => text;
    }

    /// <summary>Compared by reference: each result code is one shared instance.</summary>
    public sealed class ResultID
    {
        public static readonly ResultID S_OK = new ResultID("S_OK");
        public static readonly ResultID E_FAIL = new ResultID("E_FAIL");

        private ResultID(string name) { Name = name; }

        public string Name { get; }

        public override string ToString() => Name;
    }

    public class ItemIdentifier
    {
        public string ItemName { get; set; }
        public string ItemPath { get; set; }
        public object ClientHandle { get; set; }
        public object ServerHandle { get; set; }
    }

    public class IdentifiedResult : ItemIdentifier { public ResultID ResultID { get; set; } }
}

namespace Opc.Da
{
    public struct Quality
    {
        public static readonly Quality Good = new Quality(0xC0);
        public static readonly Quality Bad = new Quality(0);

        public Quality(short code) { Code = code; }

        public short Code { get; }
    }

    public class Item : ItemIdentifier { public bool Active { get; set; } }

    public class ItemResult : Item { public ResultID ResultID { get; set; } }

    public class ItemValue : ItemIdentifier
    {
        public object Value { get; set; }
        public Quality Quality { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class ItemValueResult : ItemValue { public ResultID ResultID { get; set; } }

    public class SubscriptionState
    {
        public string Name { get; set; }
        public object ServerHandle { get; set; }
        public object ClientHandle { get; set; }
        public bool Active { get; set; }
        public int UpdateRate { get; set; }
        public string Locale { get; set; }
    }

    public interface ISubscription
    {
        ItemResult[] AddItems(Item[] items);
        IdentifiedResult[] RemoveItems(ItemIdentifier[] items);
        ItemValueResult[] Read(Item[] items);
        IdentifiedResult[] Write(ItemValue[] items);
    }

    public class Server
    {
        // URL text -> item name -> last written value, shared by all Server objects; also the lock.
        private static readonly Dictionary<string, Dictionary<string, ItemValue>> stores =
            new Dictionary<string, Dictionary<string, ItemValue>>();
        private static int lastHandle;
        private readonly URL url;
        private readonly List<Subscription> subscriptions = new List<Subscription>();
        private Dictionary<string, ItemValue> store;

        public Server(OpcCom.Factory factory, URL url) { this.url = url; }

        public void Connect()
        {
            lock (stores)
            {
                if (!stores.TryGetValue(url.ToString(), out store))
                    stores.Add(url.ToString(), store = new Dictionary<string, ItemValue>());
            }
        }

        public void Disconnect()
        {
            lock (stores)
            {
                subscriptions.ForEach(subscription => subscription.Store = null);
                subscriptions.Clear();
                store = null;
            }
        }

        public ISubscription CreateSubscription(SubscriptionState state)
        {
            lock (stores)
            {
                if (store == null)
                    throw new InvalidOperationException("The server is not connected.");
                Subscription subscription = new Subscription { Store = store };
                subscriptions.Add(subscription);
                return subscription;
            }
        }

        public void CancelSubscription(ISubscription subscription)
        {
            lock (stores)
            {
                if (subscription is Subscription own && subscriptions.Remove(own))
                    own.Store = null;
            }
        }

        private class Subscription : ISubscription
        {
            public Dictionary<string, ItemValue> Store { get; set; }

            public ItemResult[] AddItems(Item[] items) => Run(items, item => Echo(item, new ItemResult
            {
                ServerHandle = ++lastHandle, Active = item.Active, ResultID = ResultID.S_OK
            }));

            public IdentifiedResult[] RemoveItems(ItemIdentifier[] items) =>
                Run(items, item => Echo(item, new IdentifiedResult { ResultID = ResultID.S_OK }));

            public ItemValueResult[] Read(Item[] items) => Run(items, item =>
            {
                Store.TryGetValue(item.ItemName ?? string.Empty, out ItemValue stored);
                return Echo(item, new ItemValueResult
                {
                    Value = stored?.Value, Quality = stored?.Quality ?? Quality.Bad,
                    Timestamp = stored?.Timestamp ?? DateTime.Now,
                    ResultID = stored != null ? ResultID.S_OK : ResultID.E_FAIL
                });
            });

            public IdentifiedResult[] Write(ItemValue[] items) => Run(items, item =>
            {
                Store[item.ItemName ?? string.Empty] =
                    new ItemValue { Value = item.Value, Quality = item.Quality, Timestamp = item.Timestamp };
                return Echo(item, new IdentifiedResult { ResultID = ResultID.S_OK });
            });

            // Copies the item's identity into its result; a server handle the result has is kept.
            private static T Echo<T>(ItemIdentifier item, T result) where T : ItemIdentifier
            {
                result.ItemName = item.ItemName;
                result.ItemPath = item.ItemPath;
                result.ClientHandle = item.ClientHandle;
                result.ServerHandle = result.ServerHandle ?? item.ServerHandle;
                return result;
            }

            // Runs each item under the store lock, once the subscription is checked to be live.
            private TResult[] Run<TItem, TResult>(TItem[] items, Func<TItem, TResult> each)
            {
                lock (stores)
                {
                    if (Store == null)
                        throw new InvalidOperationException("The subscription is cancelled or disconnected.");
                    return items.Select(each).ToArray();
                }
            }
        }
    }
}
