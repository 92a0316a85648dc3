/*
 * Exposes the C# type Name to Lua through xLua, with a constructor and a getter and setter for
 * each of its 13 UILabel fields. __Register installs these callbacks on a Lua state. After that,
 * each Lua field read or write runs one static callback that moves values between the Lua stack
 * and the C# object. Every callback looks up the ObjectTranslator bound to the state it was called
 * with, so no callback is tied to one state. Getters take the instance from stack slot 1 and push
 * one value; setters take the instance from slot 1 and the new value from slot 2. Any C# exception
 * inside a callback is caught and reported to the Lua caller as a Lua error.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no state. All behaviour lives in static callbacks that Lua invokes as C functions.
    /// </summary>
    public class NameWrap
    {
            public NameWrap()
            {
            }

            /// <summary>
            /// Must run on a Lua state before scripts there create Name objects or read or write
            /// their fields; until then the accessors below are not reachable from Lua.
            /// </summary>
            public static void __Register(IntPtr L)
            {
                // The translator is resolved from the state pointer. Every callback below repeats
                // the same lookup.
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                System.Type type = typeof(Name);
                // The last two arguments, 13 and 13, equal the number of getter and setter
                // registrations that follow. Keep them in step when a field is added or removed.
                Utils.BeginObjectRegister(type, L, translator, 0, 0, 13, 13);
                // Each string is the key a Lua script uses, so reading obj.inputTextLabel in Lua
                // runs _g_get_inputTextLabel; the string must match the name used in scripts
                // exactly.
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "inputTextLabel", _g_get_inputTextLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "retMsgLabel", _g_get_retMsgLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "classicLengthLabel", _g_get_classicLengthLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "classicKillLabel", _g_get_classicKillLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "limitLengthLabel", _g_get_limitLengthLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "limitKillLabel", _g_get_limitKillLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "pvpFreeLengthLabel", _g_get_pvpFreeLengthLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "pvpFreeKillLabel", _g_get_pvpFreeKillLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "pveRoyaleChickenLabel", _g_get_pveRoyaleChickenLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "pveBlockScore", _g_get_pveBlockScore);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "goldMoneyLabel", _g_get_goldMoneyLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "libaoLabel", _g_get_libaoLabel);
                Utils.RegisterFunc(L, Utils.GETTER_IDX, "removeadLabel", _g_get_removeadLabel);
                // The same 13 names go into the setter table, so a Lua assignment such as
                // obj.retMsgLabel = label is routed to the matching _s_set_ callback.
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "inputTextLabel", _s_set_inputTextLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "retMsgLabel", _s_set_retMsgLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "classicLengthLabel", _s_set_classicLengthLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "classicKillLabel", _s_set_classicKillLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "limitLengthLabel", _s_set_limitLengthLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "limitKillLabel", _s_set_limitKillLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "pvpFreeLengthLabel", _s_set_pvpFreeLengthLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "pvpFreeKillLabel", _s_set_pvpFreeKillLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "pveRoyaleChickenLabel", _s_set_pveRoyaleChickenLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "pveBlockScore", _s_set_pveBlockScore);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "goldMoneyLabel", _s_set_goldMoneyLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "libaoLabel", _s_set_libaoLabel);
                Utils.RegisterFunc(L, Utils.SETTER_IDX, "removeadLabel", _s_set_removeadLabel);
                // Passing null for the remaining handlers leaves instance access to the getter and
                // setter tables built above.
                Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

                // __CreateInstance becomes the function Lua runs when the Name class is called. No
                // static getters or setters are registered for the class.
                Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
                Utils.EndClassRegister(type, L, translator);
            }
            
            /// <summary>
            /// The attribute lets ahead-of-time compiled platforms hand this static method to
            /// native Lua as a C function; every callback in this class carries it.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int __CreateInstance(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    // Only a stack holding exactly one value is accepted. In a plain Name() call
                    // from Lua, that value is the class table, so Name(5) leaves a top of 2 and
                    // falls through to the invalid-arguments error.
                    if(LuaDLL.Lua.lua_gettop(L) == 1)
                    {
                        
                        // A new C# object is built on every call with the parameterless
                        // constructor. Nothing is cached or reused.
                        Name gen_ret = new Name();
                        // Push gives the object to Lua through the translator, which lets later
                        // getter and setter calls recover it from stack slot 1.
                        translator.Push(L, gen_ret);
                        
                        
                        // Tells Lua that one result, the new object, is on the stack.
                        return 1;
                    }
                    
                } catch(Exception gen_e) {
                    // The message is "c# exception:" followed by the exception's ToString, so the
                    // Lua side sees the C# exception type and message.
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                // Reached only when the argument count was not 1, since this wrapper offers no
                // constructor that takes arguments.
                return LuaDLL.Lua.luaL_error(L, "invalid arguments to Name constructor!");
            }



            /// <summary>
            /// Getter for inputTextLabel. Lua passes the indexed instance at slot 1, and anything
            /// above slot 1 is ignored.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_inputTextLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    // FastGetCSObj fetches the C# object behind slot 1. The cast to Name throws if
                    // that object is of another type, and the catch below turns this into a Lua
                    // error.
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.inputTextLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                // Returning 1 tells Lua that exactly one value, the pushed field, is the result of
                // the index.
                return 1;
            }
            
            /// <summary>
            /// Getter for retMsgLabel, following the same slot-1 pattern as the inputTextLabel
            /// getter.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_retMsgLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        // The field is read at call time, not copied at registration, so a value
                        // stored through _s_set_retMsgLabel shows up on the next read.
                        translator.Push(L, gen_to_be_invoked.retMsgLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for classicLengthLabel. The translator is looked up on every call rather than
            /// kept in a field, because this static method may be called from any registered state.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_classicLengthLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.classicLengthLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for classicKillLabel. A wrong object at slot 1 fails in the cast and reaches
            /// Lua as an error, not as nil.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_classicKillLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.classicKillLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for limitLengthLabel, reached through the string registered in __Register.
            /// Renaming the field means changing the C# access here, the string there and the Lua
            /// scripts that use it.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_limitLengthLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.limitLengthLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for limitKillLabel, which returns one value like every other getter in this
            /// class.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_limitKillLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.limitKillLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for pvpFreeLengthLabel. The value pushed is the UILabel reference held by the
            /// instance at the moment of the call.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_pvpFreeLengthLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.pvpFreeLengthLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for pvpFreeKillLabel, with the same exception-to-Lua-error path as the other
            /// getters.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_pvpFreeKillLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.pvpFreeKillLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for pveRoyaleChickenLabel. It reads the field from the instance at slot 1 and
            /// pushes it as the single result.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_pveRoyaleChickenLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.pveRoyaleChickenLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for pveBlockScore. This field holds a UILabel like the others, as the cast in
            /// its setter shows.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_pveBlockScore(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.pveBlockScore);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for goldMoneyLabel. The field is read directly from the Name instance, with
            /// no conversion before Push.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_goldMoneyLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.goldMoneyLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for libaoLabel, registered under the key "libaoLabel".
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_libaoLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.libaoLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Getter for removeadLabel, the last of the 13 getters counted in the
            /// BeginObjectRegister call.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _g_get_removeadLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                        translator.Push(L, gen_to_be_invoked.removeadLabel);
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
            }
            
            /// <summary>
            /// Setter for inputTextLabel. Lua passes the instance at slot 1 and the assigned value
            /// at slot 2.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_inputTextLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    // GetObject converts slot 2 to an object of the requested UILabel type. If the
                    // result is of another type, the explicit cast throws before the assignment,
                    // so the field keeps its old value and Lua gets an error.
                    gen_to_be_invoked.inputTextLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                // Returning 0 means the assignment pushes no values back to Lua.
                return 0;
            }
            
            /// <summary>
            /// Setter for retMsgLabel, reading the instance and the new value from slots 1 and 2.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_retMsgLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    // The assignment replaces the reference held by the Name instance; the getter
                    // for retMsgLabel returns this new reference from then on.
                    gen_to_be_invoked.retMsgLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for classicLengthLabel, with slot 1 as the instance and slot 2 as the value.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_classicLengthLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.classicLengthLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for classicKillLabel. A failed conversion leaves the field untouched and is
            /// reported as a Lua error.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_classicKillLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.classicKillLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for limitLengthLabel, following the same two-slot pattern.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_limitLengthLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.limitLengthLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for limitKillLabel. Like every setter here, it returns no values to Lua.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_limitKillLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.limitKillLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for pvpFreeLengthLabel. The cast to UILabel runs before the store, so a
            /// mismatched value never reaches the field.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_pvpFreeLengthLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.pvpFreeLengthLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for pvpFreeKillLabel, registered in the setter table under the same name as
            /// its getter.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_pvpFreeKillLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.pvpFreeKillLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for pveRoyaleChickenLabel, which converts slot 2 to a UILabel before storing
            /// it.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_pveRoyaleChickenLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.pveRoyaleChickenLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for pveBlockScore. The value must convert to a UILabel, not to a number,
            /// despite the field's name.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_pveBlockScore(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.pveBlockScore = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for goldMoneyLabel. The translator lookup, the instance fetch, the conversion
            /// and the store all sit inside the try block.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_goldMoneyLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.goldMoneyLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for libaoLabel, with the same conversion and error handling as the other
            /// setters.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_libaoLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.libaoLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
            /// <summary>
            /// Setter for removeadLabel, the last of the 13 setters counted in the
            /// BeginObjectRegister call.
            /// </summary>
            [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
            static int _s_set_removeadLabel(IntPtr L)
            {
                try {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    Name gen_to_be_invoked = (Name)translator.FastGetCSObj(L, 1);
                    gen_to_be_invoked.removeadLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));
                    
                } catch(Exception gen_e) {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 0;
            }
            
        }
}
