/*
 * Cleans an object graph in place before serialization, using reflection and driven by the
 * PreSerializeOptions flags. PreSerialize hands the root to Limpar, which walks every readable,
 * writable, non-indexed property. It turns empty strings into null, strips nulls from lists and
 * rebuilds arrays, and recurses into class-typed values and list items. Each call reports whether
 * the object ended up empty, so the caller can null out that subobject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DrateVio.Virtual.OpenAccess
{
    /// <summary>
    /// Prepara um objeto de leiaute para a serialização: tira textos vazios, subobjetos vazios e nulos das listas.
    /// </summary>
    public class Serializacao : IDisposable
    {
        public List<string> Mensagens { get; private set; } = new List<string>();

        public void PreSerialize(object pObjeto, PreSerializeOptions pOpcoes)
        {
            Limpar(pObjeto, pOpcoes);
        }

        /// <summary>
        /// Limpa as propriedades do objeto; retorna true quando nada nele ficou preenchido.
        /// </summary>
        private static bool Limpar(object pObjeto, PreSerializeOptions pOpcoes)
        {
            bool vazio = true;
            // Indexers and read-only or write-only properties are skipped because every visited
            // property is written back with SetValue.
            foreach (PropertyInfo propriedade in pObjeto.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && x.GetIndexParameters().Length == 0))
            {
                object valor = propriedade.GetValue(pObjeto);
                // Only a zero-length string counts as empty; a string of spaces is kept.
                if (valor is string texto && texto.Length == 0 && pOpcoes.HasFlag(PreSerializeOptions.NoEmptyStrings))
                {
                    valor = null;
                }
                else if (valor is IList lista)
                {
                    if (pOpcoes.HasFlag(PreSerializeOptions.NoNullsInLists))
                    {
                        // An array cannot RemoveAt, so a new array of the same element type is
                        // built without the nulls and written back; for example, string[] {"a",
                        // null, "b"} becomes a two-element array.
                        if (lista is Array arranjo && lista.IsFixedSize)
                        {
                            object[] itens = lista.Cast<object>().Where(x => x != null).ToArray();
                            Array novo = Array.CreateInstance(arranjo.GetType().GetElementType(), itens.Length);
                            Array.Copy(itens, novo, itens.Length);
                            lista = novo;
                            valor = novo;
                        }
                        else
                        {
                            // The loop runs backwards so that removing an item does not shift
                            // indices that are still to be visited.
                            for (int i = lista.Count - 1; i >= 0; i--)
                            {
                                if (lista[i] == null)
                                {
                                    lista.RemoveAt(i);
                                }
                            }
                        }
                    }
                    // Items are cleaned in place, but an item left empty stays in the list; only
                    // null items are removed.
                    foreach (object item in lista.Cast<object>().Where(x => x != null && ComPropriedades(x)))
                    {
                        Limpar(item, pOpcoes);
                    }
                    // A list with no items left becomes null when NoEmptySubObjects is set.
                    if (lista.Count == 0 && pOpcoes.HasFlag(PreSerializeOptions.NoEmptySubObjects))
                    {
                        valor = null;
                    }
                }
                else if (valor != null && ComPropriedades(valor) && Limpar(valor, pOpcoes) && pOpcoes.HasFlag(PreSerializeOptions.NoEmptySubObjects))
                {
                    // Limpar runs on any class-typed value whatever the flags, so the subobject is
                    // always cleaned; the flag only decides whether an empty result is replaced by
                    // null.
                    valor = null;
                }
                propriedade.SetValue(pObjeto, valor);
                // A bool property does not count as filled, so an object with only bools and
                // nulls, or with no properties at all, reports as empty.
                vazio = vazio && (valor == null || valor is bool);
            }
            return vazio;
        }

        /// <summary>
        /// Decides what is recursed into: class types except string and XmlNode or its subclasses.
        /// Lists are handled earlier, so they never reach this check.
        /// </summary>
        private static bool ComPropriedades(object pObjeto)
        {
            Type tipo = pObjeto.GetType();
            return tipo.IsClass && tipo != typeof(string) && !typeof(System.Xml.XmlNode).IsAssignableFrom(tipo);
        }

        public void Dispose()
        {
        }
    }
}
