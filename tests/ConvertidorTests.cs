/*
 * Each test feeds a small C program and an algorithm name to Convertidor.Convertido, then compares
 * the result with the expected pseudocode lines. Lineas builds that expected text, and EnMain
 * wraps a body in an include, a main function and a return so a test shows only the statements it
 * checks. The unbalanced-brace test sets MessageBox.Respuesta before each call because that answer
 * decides whether conversion continues or throws.
 */
using System;
using System.Windows;
using C__ToPseudoCode;
using Xunit;

public class ConvertidorTests
{
    private static string Lineas(params string[] lineas)
    {
        // The trailing NewLine is needed because every expected result ends with one: Lineas("a",
        // "b") gives "a", NewLine, "b", NewLine.
        return string.Join(Environment.NewLine, lineas) + Environment.NewLine;
    }

    private static string EnMain(string cuerpo)
    {
        // The expected lines show that this wrapper turns into only "Algoritmo name" and
        // "FinAlgoritmo" around the converted body.
        return "#include <stdio.h>\nint main()\n{\n" + cuerpo + "\nreturn 0;\n}\n";
    }

    [Fact]
    public void ConvierteUnProgramaConElNombreElegido()
    {
        string original = EnMain("int dif;\nprintf(\"Dame un numero\\n\");\nscanf(\"%d\",&dif);\nif (dif > 1)\n{\n    printf(\"si\");\n}\nelse\n{\n    printf(\"no\");\n}");
        Assert.Equal(Lineas("Algoritmo Suma", "Escribir 'Dame un numero'", "Leer dif", "Si  (dif > 1)", "Escribir 'si'", "SiNo", "Escribir 'no'", "FinSi", "FinAlgoritmo"),
            Convertidor.Convertido(original, "Suma"));
    }

    [Fact]
    public void LlavesDesparejasPreguntanSiSeguir()
    {
        // The opening brace of main never closes, so the braces are unbalanced.
        string original = "int main()\n{\nint a;\nscanf(\"%d\",&a);\n";
        // With Yes the conversion goes on, and the output then ends without FinAlgoritmo.
        MessageBox.Respuesta = MessageBoxResult.Yes;
        Assert.Equal(Lineas("Algoritmo Prueba", "Leer a"), Convertidor.Convertido(original, "Prueba"));
        // With No, Convertido throws an Exception carrying the cancel message.
        MessageBox.Respuesta = MessageBoxResult.No;
        Assert.Equal("Conversion cancelada por el usuario...", Assert.Throws<Exception>(() => Convertidor.Convertido(original, "Prueba")).Message);
    }

    [Fact]
    public void Ciclos()
    {
        // The loop counting down with j-- is expected as "Hasta 0 Con Paso -1", and the do-while
        // condition is expected negated after "Hasta Que no".
        string original = EnMain("int x, cont, j;\nfor(cont=0;cont<10;cont++)\n{\nprintf(\"%d\",cont);\n}\nwhile (x < 5)\n{\nx++;\n}\n"
            + "for(j=10;j>0;j--)\n{\nprintf(\"%d\",j);\n}\nfor(i=1;i<=n;i++)\n{\nx--;\n}\ndo\n{\nx--;\nif (x == 3)\nprintf(\"tres\");\n} while (x > 0);");
        Assert.Equal(Lineas("Algoritmo Prueba", "Para cont=0 Hasta 10 Con Paso 1", "Escribir '',cont", "FinPara",
            "Mientras  x < 5", "x=x+1", "FinMientras",
            "Para j=10 Hasta 0 Con Paso -1", "Escribir '',j", "FinPara",
            "Para i=1 Hasta n Con Paso 1", "x=x-1", "FinPara",
            "Hacer", "x=x-1", "Si  (x == 3)", "Escribir 'tres'", "FinSi", "Hasta Que no  (x > 0)", "FinAlgoritmo"),
            Convertidor.Convertido(original, "Prueba"));
    }

    [Fact]
    public void SegunConCasosYDeOtroModo()
    {
        string original = EnMain("int op;\nswitch (op)\n{\ncase 1:\nprintf(\"uno\");\nbreak;\ndefault:\nprintf(\"otro\");\n}");
        Assert.Equal(Lineas("Algoritmo Prueba", "Segun  op Hacer", "1:", "Escribir 'uno'", "De Otro Modo:", "Escribir 'otro'", "FinSegun", "FinAlgoritmo"),
            Convertidor.Convertido(original, "Prueba"));
    }

    [Fact]
    public void SubProcesoYArreglo()
    {
        string original = "void saludar(int veces)\n{\nprintf(\"hola\");\n}\n" + EnMain("int v[5];");
        // The subprocess comes out before Algoritmo, with its name and parameters upper-cased and
        // the parameter type dropped.
        Assert.Equal(Lineas("SubProceso  SALUDAR( VECES)", "Escribir 'hola'", "FinSubProceso", "Algoritmo Prueba", "Dimension  v[5]", "FinAlgoritmo"),
            Convertidor.Convertido(original, "Prueba"));
    }

    [Fact]
    public void InstruccionesSueltas()
    {
        // Sleep(1500) is expected as 1.5 seconds, and the block comment is expected to produce no
        // line.
        string original = EnMain("/* limpia */\nint intentos = 0;\nsystem(\"cls\");\nSleep(1500);\nx = rand()%10+1;\ny = rand()%10;\nc = tolower(c);\ninteres = 5;\ngetch();\nsystem(\"pause\");");
        Assert.Equal(Lineas("Algoritmo Prueba", "intentos = 0", "Borrar Pantalla", "Esperar 1.5 segundos", "x=Azar(10)+1", "y=Azar(10)", "c = Minusculas(c)", "interes = 5", "Esperar Tecla", "FinAlgoritmo"),
            Convertidor.Convertido(original, "Prueba"));
    }
}
