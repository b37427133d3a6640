/*
 * What the tests drive the program with: Juego is Game1 with its input replaced, after Game1 has
 * made its own, by Teclas, a Control whose keys the test holds and releases; Paso runs Game1's own
 * Update and Draw for a number of 60 Hz frames.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Iman;
using Iman.Controles;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Iman.Tests
{
    class Teclas : Control
    {
        public readonly HashSet<string> pulsadas = new HashSet<string>();
        HashSet<string> antes = new HashSet<string>();

        public override void cargar(Game1 game) { }

        public override void actualizar(Game1 game)
        {
            aHold = pulsadas.Contains("A"); A = aHold && !antes.Contains("A");
            bHold = pulsadas.Contains("B"); B = bHold && !antes.Contains("B");
            startHold = pulsadas.Contains("Start"); Start = startHold && !antes.Contains("Start");
            upHold = pulsadas.Contains("Up"); Up = upHold && !antes.Contains("Up");
            downHold = pulsadas.Contains("Down"); Down = downHold && !antes.Contains("Down");
            leftHold = pulsadas.Contains("Left"); Left = leftHold && !antes.Contains("Left");
            rightHold = pulsadas.Contains("Right"); Right = rightHold && !antes.Contains("Right");
            antes = new HashSet<string>(pulsadas);
        }
    }

    static class Campos
    {
        /// <summary>Reads a field that the game keeps private, from the object's class or a base.</summary>
        public static T Leer<T>(this object objeto, string campo)
        {
            for (Type tipo = objeto.GetType(); tipo != null; tipo = tipo.BaseType)
            {
                FieldInfo field = tipo.GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(objeto);
            }
            throw new MissingFieldException(objeto.GetType().Name, campo);
        }
    }

    class Juego : Game1
    {
        public readonly Teclas teclas = new Teclas();
        public Control creado;
        TimeSpan total;

        protected override void LoadContent()
        {
            base.LoadContent();
            creado = control;
            control = teclas;
        }

        public static Juego Iniciar()
        {
            Juego juego = new Juego();
            juego.RunOneFrame();
            return juego;
        }

        public void Paso(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                total += TimeSpan.FromSeconds(1 / 60.0);
                GameTime tiempo = new GameTime(total, TimeSpan.FromSeconds(1 / 60.0));
                Update(tiempo);
                Draw(tiempo);
            }
        }

        /// <summary>Holds a key for a few frames, then lets it go for one.</summary>
        public void Pulsar(string tecla, int frames = 2)
        {
            teclas.pulsadas.Add(tecla);
            Paso(frames);
            teclas.pulsadas.Remove(tecla);
            Paso();
        }
    }
}
