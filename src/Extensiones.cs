using System;
using System.Linq;

namespace Extensiones
{
    /// <summary>
    /// Metodos de extension de texto y de arreglos que usa Convertidor.
    /// </summary>
    public static class ExtensionesTexto
    {
        /// <summary>
        /// Cuantas veces aparece value en el texto.
        /// </summary>
        public static int Count(this string texto, string value)
        {
            int veces = 0;
            for (int i = texto.IndexOf(value, StringComparison.Ordinal); i >= 0; i = texto.IndexOf(value, i + value.Length, StringComparison.Ordinal))
                veces += 1;
            return veces;
        }
        /// <summary>
        /// word aparece como palabra entera: sin letra, digito o '_' justo antes o despues.
        /// </summary>
        public static bool ContainsExactMatch(this string texto, string word)
        {
            for (int i = texto.IndexOf(word, StringComparison.Ordinal); i >= 0; i = texto.IndexOf(word, i + 1, StringComparison.Ordinal))
            {
                int fin = i + word.Length;
                if ((i == 0 || !EsDePalabra(texto[i - 1])) && (fin == texto.Length || !EsDePalabra(texto[fin])))
                    return true;
            }
            return false;
        }
        private static bool EsDePalabra(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
        public static bool ContainsAny(this string texto, params string[] values)
        {
            return values.Any(v => texto.Contains(v));
        }
        public static bool ContainsAny(this string texto, bool exactMatch, params string[] values)
        {
            return exactMatch ? values.Any(v => texto.ContainsExactMatch(v)) : texto.ContainsAny(values);
        }
        public static bool StartsWithAny(this string texto, string[] values)
        {
            return values.Any(v => texto.StartsWith(v, StringComparison.Ordinal));
        }
        /// <summary>
        /// Reemplaza cada aparicion de cada valor de oldValues, en orden; con matchCase en false no
        /// importan mayusculas ni minusculas.
        /// </summary>
        public static string ReplaceAll(this string texto, string newValue, bool matchCase, params string[] oldValues)
        {
            foreach (string old in oldValues)
                texto = texto.Replace(old, newValue, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            return texto;
        }
        public static string Remove(this string texto, string value)
        {
            return texto.Replace(value, string.Empty);
        }
        public static string ReplaceFirst(this string texto, string oldValue, string newValue)
        {
            int i = texto.IndexOf(oldValue, StringComparison.Ordinal);
            return i < 0 ? texto : texto.Remove(i, oldValue.Length).Insert(i, newValue);
        }
        public static string ReplaceLast(this string texto, string oldValue, string newValue)
        {
            int i = texto.LastIndexOf(oldValue, StringComparison.Ordinal);
            return i < 0 ? texto : texto.Remove(i, oldValue.Length).Insert(i, newValue);
        }
        /// <summary>
        /// Un arreglo nuevo con value en la posicion index.
        /// </summary>
        public static string[] Insert(this string[] lineas, string value, int index)
        {
            var lista = lineas.ToList();
            lista.Insert(index, value);
            return lista.ToArray();
        }
        public static string RemoveBlankLines(this string texto)
        {
            return string.Join(Environment.NewLine, texto.Split('\n').Where(l => l.Trim() != string.Empty));
        }
        public static bool IsNumeric(this string texto)
        {
            return double.TryParse(texto, out _);
        }
    }
}
