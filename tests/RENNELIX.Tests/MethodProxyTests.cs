/*
 * Calls the native callbacks of TDDSMethodPresenterProxy and TDDSMethodExecutionProxy the way the
 * stack would while running a method. It checks what the user's objects receive: strings, item
 * structures, cache entries and values, menu options and addresses, all turned into managed
 * wrappers. Callbacks return a status, which is 0 on success and 11 when the presenter throws or
 * the proxy was reset, and the menu callbacks write the chosen index through a pointer. Reference
 * counts of the native test objects are checked to reach zero once the wrappers are disposed.
 */
using System;
using System.Collections.Generic;
using RENNELIX.LibraryManager;
using RENNELIX.LibraryManager.Interop.Standard;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// A method run by the stack drives the user's presenter and notify object through the proxies.
    /// </summary>
    public unsafe class MethodProxyTests
    {
        /// <summary>
        /// Records each call as its name and arguments (or throws when Fails); menus answer
        /// Selection.
        /// </summary>
        private sealed class Presenter : IDDSMethodPresenter, IDDSMethodExecutionNotify
        {
            /// <summary>
            /// Each entry holds the method name at index 0 and its arguments after that, so the
            /// argument values start at index 1.
            /// </summary>
            public readonly List<object[]> Calls = new List<object[]>();
            public int Selection;
            /// <summary>
            /// When set, every call throws before anything is recorded.
            /// </summary>
            public bool Fails;

            private void Record(params object[] call)
            {
                if (Fails)
                {
                    throw new InvalidOperationException();
                }
                Calls.Add(call);
            }

            /// <summary>
            /// Drains the enumerator into a list while the call is running, so its contents can
            /// still be checked after the native enumerator is released.
            /// </summary>
            private static List<T> All<T>(IEnumerator<T> items)
            {
                var result = new List<T>();
                while (items.MoveNext())
                {
                    result.Add(items.Current);
                }
                return result;
            }

            public void DisplayDynamics(string prompt, IEnumerator<TDDSItemStructure> enumItems) { Record("DisplayDynamics", prompt, All(enumItems)); }
            public void DisplayMessage(string message) { Record("DisplayMessage", message); }
            public void EditDeviceValue(string message, TDDSItemStructure item, TPCEntry cacheEntry, TPCValue value) { Record("EditDeviceValue", message, item, cacheEntry, value); }
            public void EditLocalValue(string message, TPCValue value) { Record("EditLocalValue", message, value); }
            public void GetAcknowledgement(string message) { Record("GetAcknowledgement", message); }
            /// <summary>
            /// Both menu callbacks return Selection, and the proxy is expected to write that value
            /// back to the stack.
            /// </summary>
            public int MenuDisplay(TDDSAddress menuItem, IEnumerator<string> enumOptions) { Record("MenuDisplay", menuItem, All(enumOptions)); return Selection; }
            public int SelectFromMenu(string message, IEnumerator<string> enumOptions) { Record("SelectFromMenu", message, All(enumOptions)); return Selection; }
            public void OnMethodComplete(TDDSAddress methodItem) { Record("OnMethodComplete", methodItem); }
            public void OnMethodError(string errorString) { Record("OnMethodError", errorString); }
            public void OnMethodStart(TDDSAddress methodItem) { Record("OnMethodStart", methodItem); }
        }

        /// <summary>
        /// A menu option as the stack passes it: a StringProperty (interface, count, text).
        /// </summary>
        private static StringProperty* NewOption(string text)
        {
            // The three fields sit at 0, 4 and 8 times PointerScale, so the block is 12 *
            // PointerScale bytes; the interface slot is zero and the count is 1.
            var option = (StringProperty*)Module1.@new((nuint)(12 * Module1.PointerScale));
            *(nint*)option = 0;
            *(int*)((nint)option + 4 * Module1.PointerScale) = 1;
            *(sbyte**)((nint)option + 8 * Module1.PointerScale) = Module1.NewString(text);
            return option;
        }

        private static void FreeOption(StringProperty* option)
        {
            // The text pointer is read from inside the block, so it has to be freed before the
            // block itself.
            Module1.delete(*(sbyte**)((nint)option + 8 * Module1.PointerScale));
            Module1.delete(option);
        }

        [Fact]
        public void MessagesAcknowledgementAndDynamicsReachThePresenter()
        {
            using (var native = new Native())
            {
                var presenter = new Presenter();
                using (var proxy = new TDDSMethodPresenterProxy(presenter))
                {
                    var callback = (TMethodPresenterImpl*)proxy.GetBase();
                    var item = new DDSItemStructure(null, null, E_DD_N_ITEM_TYPE.ITEM_TYPE_N_VARIABLE, 5);
                    // A one-item native enumerator holding the item structure.
                    var items = new Enumerator((nint)item.Interface<IBLDDSItemStructure>()).Interface<IBLEnumerator>();

                    Assert.Equal(0u, Module1.OnDisplayMessage(callback, native.Str("Calibrating")));
                    Assert.Equal(0u, Module1.OnGetAcknowledgement(callback, native.Str("Press OK")));
                    // Each callback returns 0 when the presenter returns normally.
                    Assert.Equal(0u, Module1.OnDisplayDynamics(callback, native.Str("PV"), items));

                    Assert.Equal(new object[] { "DisplayMessage", "Calibrating" }, presenter.Calls[0]);
                    Assert.Equal(new object[] { "GetAcknowledgement", "Press OK" }, presenter.Calls[1]);
                    Assert.Equal("PV", presenter.Calls[2][1]);
                    var dynamics = (List<TDDSItemStructure>)presenter.Calls[2][2];
                    Assert.Equal(new object[] { E_DD_N_ITEM_TYPE.ITEM_TYPE_N_VARIABLE, 5 }, new object[] { dynamics[0].ItemType, dynamics[0].BlockHandle });
                    // The wrapper has to be disposed and the enumerator released before the item's
                    // last Release can reach zero.
                    dynamics[0].Dispose();
                    ((IBLBase*)items)->Release();
                    Assert.Equal(0u, item.Release());
                }
            }
        }

        [Fact]
        public void LocalAndDeviceValueEditsReachThePresenter()
        {
            using (var native = new Native())
            {
                var presenter = new Presenter();
                using (var proxy = new TDDSMethodPresenterProxy(presenter))
                {
                    var callback = (TMethodPresenterImpl*)proxy.GetBase();
                    var value = new ParameterCacheValue();
                    var item = new DDSItemStructure(null, null, E_DD_N_ITEM_TYPE.ITEM_TYPE_N_MEMBER, 5);
                    // The arguments map to Size 4, ParameterID 0x2001, NumberOfElements 1,
                    // ItemType, FFType 8, Address and head entry true, as the assertion below
                    // checks.
                    var entry = new ParameterCacheEntry(4, 0x2001, 1, (int)E_DD_N_ITEM_TYPE.ITEM_TYPE_N_VARIABLE, 8,
                        new TDDSAddress(5, 0x2001, 2, 0).ToNative(), true);

                    Assert.Equal(0u, Module1.OnEditLocalValue(callback, native.Str("Local"), (IBLBase*)value.Interface<IBLPCValue>()));
                    Assert.Equal(0u, Module1.OnEditDeviceValue(callback, native.Str("Device"), (IBLBase*)item.Interface<IBLDDSItemStructure>(),
                        (IBLBase*)entry.Interface<IBLPCEntry>(), (IBLBase*)value.Interface<IBLPCValue>()));

                    Assert.Equal("Local", presenter.Calls[0][1]);
                    // The value wrapper points at the very interface the test passed, not at a
                    // copy of it.
                    Assert.True(((TPCValue)presenter.Calls[0][2]).RawInterface == value.Interface<IBLPCValue>());
                    Assert.Equal("Device", presenter.Calls[1][1]);
                    Assert.Equal(E_DD_N_ITEM_TYPE.ITEM_TYPE_N_MEMBER, ((TDDSItemStructure)presenter.Calls[1][2]).ItemType);
                    var cacheEntry = (TPCEntry)presenter.Calls[1][3];
                    Assert.Equal(new object[] { 4u, 0x2001u, 1u, E_DD_N_ITEM_TYPE.ITEM_TYPE_N_VARIABLE, 8, true, new TDDSAddress(5, 0x2001, 2, 0) },
                        new object[] { cacheEntry.Size, cacheEntry.ParameterID, cacheEntry.NumberOfElements, cacheEntry.ItemType, cacheEntry.FFType, cacheEntry.IsHeadEntry(), cacheEntry.Address });
                    Assert.True(((TPCValue)presenter.Calls[1][4]).RawInterface == value.Interface<IBLPCValue>());
                    foreach (var call in presenter.Calls)
                    {
                        // Index 0 is the call name and index 1 the message string; every later
                        // argument is a wrapper holding a native reference.
                        for (int i = 2; i < call.Length; i++)
                        {
                            ((IDisposable)call[i]).Dispose();
                        }
                    }
                    // Each object reaches zero only because every wrapper was disposed in the loop
                    // above.
                    Assert.Equal(0u, value.Release());
                    Assert.Equal(0u, item.Release());
                    Assert.Equal(0u, entry.Release());
                }
            }
        }

        [Fact]
        public void MenuSelectionsAreWrittenBack()
        {
            using (var native = new Native())
            {
                var presenter = new Presenter { Selection = 1 };
                using (var proxy = new TDDSMethodPresenterProxy(presenter))
                {
                    var callback = (TMethodPresenterImpl*)proxy.GetBase();
                    StringProperty* first = NewOption("Zero");
                    StringProperty* second = NewOption("Span");
                    var options = new Enumerator((nint)first, (nint)second).Interface<IBLEnumerator>();
                    DDSAddress* menu = new TDDSAddress(5, 0x3001, 0, 0).ToNative();
                    // Both start at -1 so the test can see that the callbacks wrote them.
                    int selection = -1;
                    int choice = -1;

                    Assert.Equal(0u, Module1.OnMenuDisplay(callback, (IBLBase*)menu, options, &selection));
                    // Selection changes between the two calls, so the expected 1 and 0 show that
                    // each callback wrote its own result.
                    presenter.Selection = 0;
                    // The same options enumerator is passed again, and the presenter sees both
                    // options a second time.
                    Assert.Equal(0u, Module1.OnSelectFromMenu(callback, native.Str("Choose"), options, &choice));

                    Assert.Equal(new[] { 1, 0 }, new[] { selection, choice });
                    // The menu address arrives as a TDDSAddress equal by value to the one built
                    // above.
                    Assert.Equal(new object[] { "MenuDisplay", new TDDSAddress(5, 0x3001, 0, 0), new List<string> { "Zero", "Span" } }, presenter.Calls[0]);
                    Assert.Equal(new object[] { "SelectFromMenu", "Choose", new List<string> { "Zero", "Span" } }, presenter.Calls[1]);
                    ((IBLBase*)options)->Release();
                    Module1.Release(menu);
                    FreeOption(first);
                    FreeOption(second);
                }
            }
        }

        [Fact]
        public void ThrowingPresenterGivesFailureStatus()
        {
            using (var native = new Native())
            using (var proxy = new TDDSMethodPresenterProxy(new Presenter { Fails = true }))
            {
                // The exception stays inside the proxy, and the stack gets status 11 instead of 0.
                Assert.Equal(11u, Module1.OnDisplayMessage((TMethodPresenterImpl*)proxy.GetBase(), native.Str("Calibrating")));
            }
        }

        [Fact]
        public void MethodStartErrorAndCompletionReachTheNotifyObject()
        {
            using (var native = new Native())
            {
                var notify = new Presenter();
                using (var proxy = new TDDSMethodExecutionProxy(notify))
                {
                    var callback = (TMethodExecutionNotifyImpl*)proxy.GetBase();
                    DDSAddress* method = new TDDSAddress(5, 0x4001, 0, 0).ToNative();

                    // The same native address is passed to start and to completion, and it is
                    // released only after the last callback.
                    Module1.OnMethodStart(callback, (IBLBase*)method);
                    Module1.OnMethodError(callback, native.Str("Out of range"));
                    Module1.OnMethodComplete(callback, (IBLBase*)method);
                    Module1.Release(method);

                    // The notify object sees start, error and completion in the order they were
                    // called.
                    Assert.Equal(new[]
                    {
                        new object[] { "OnMethodStart", new TDDSAddress(5, 0x4001, 0, 0) },
                        new object[] { "OnMethodError", "Out of range" },
                        new object[] { "OnMethodComplete", new TDDSAddress(5, 0x4001, 0, 0) },
                    }, notify.Calls);
                }
            }
        }

        [Fact]
        public void ResetProxiesAreSilentAndDisposeLetsGoOfThem()
        {
            using (var native = new Native())
            {
                var presenter = new Presenter();
                var presenterProxy = new TDDSMethodPresenterProxy(presenter);
                var executionProxy = new TDDSMethodExecutionProxy(presenter);
                var presenterCallback = (TMethodPresenterImpl*)presenterProxy.GetBase();
                var executionCallback = (TMethodExecutionNotifyImpl*)executionProxy.GetBase();

                // Reset cuts the proxies off from the presenter: the presenter callback then
                // answers 11 and nothing is recorded.
                Module1.Reset(presenterCallback);
                Module1.Reset(executionCallback);
                Assert.Equal(11u, Module1.OnDisplayMessage(presenterCallback, native.Str("Calibrating")));
                Module1.OnMethodError(executionCallback, native.Str("Out of range"));
                presenterProxy.Dispose();
                // Disposing twice is allowed, and GetBase afterwards throws InvalidPointer for
                // both proxies.
                presenterProxy.Dispose();
                executionProxy.Dispose();
                executionProxy.Dispose();

                Assert.Empty(presenter.Calls);
                Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => presenterProxy.GetBase()).Error);
                Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => executionProxy.GetBase()).Error);
            }
        }
    }
}
