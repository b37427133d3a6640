/*
 * Runs one physics step over a shared object list in a fixed order. First the collision flags are
 * cleared and rebuilt, then gravity moves falling objects, then magnetism pulls objects toward, or
 * lifts, the list's last element. Magnetism reads the collision flags set earlier in the same
 * step, so the call order in actualizar matters. Objects whose tipoObjeto is Plataforma act as the
 * solid body in each overlap and push the other object out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Iman.Objetos;

namespace Iman.Fisicas
{
    class Fisica
    {
        /// <summary>
        /// Last overlap point found by IntersectPixels, kept as a 5x5 rectangle. Being static, it
        /// is shared by all instances.
        /// </summary>
        static Rectangle pColision;

        public void actualizar(List<Objeto> objetos, GameTime tiempo)
        {
            aplicarColision(objetos);
            aplicarGravedad(objetos, tiempo);
            aplicarMagnetismo(objetos);  
        }

        private void aplicarColision(List<Objeto> cuerpos)
        {
            //Limpieza de colisiones
            foreach (Objeto o in cuerpos) { o.colisionSuperior = false; o.colisionInferior = false; o.colisionDerecha = false; o.colisionIzquierda = false; }
              
            // The flags were cleared just above, so each one reflects only this step. Every
            // ordered pair is tested; a must be a Plataforma and b is the object moved out of it.
            foreach (Objeto a in cuerpos)
            {
                foreach (Objeto b in cuerpos)
                {
                    if (b.cuerpo.Intersects(a.cuerpo) && a.tipoObjeto == Objeto.TipoObjeto.Plataforma && a != b)
                    {   
                        // Side tests use a tolerance of b's gravity plus speed plus 10 pixels.
                        // Example: a at X 100 with width 50, and b with fuerzaGravedad 2 and
                        // velocidad 3, gives 100 + 45 - 10 = 135, so b at X 140 counts as touching
                        // a's right side and is clamped to X 150. The Y test skips b when its
                        // bottom is only just below a's top.
                        if (a.colision == Objeto.Colision.Lateral || a.colision == Objeto.Colision.Total)
                        {
                            // Colision izquierda
                            if (b.posicion.X >= (a.cuerpo.X + (a.cuerpo.Width - (b.fuerzaGravedad + b.velocidad)) - 10) && b.posicion.Y + b.cuerpo.Height > (a.cuerpo.Y + (b.fuerzaGravedad + b.velocidad)))
                            {
                                b.colisionIzquierda = true;
                                b.posicion.X = (int)MathHelper.Clamp(b.posicion.X, a.cuerpo.Right, b.cuerpo.Right);                                
                            }
                           
                            //Colision Derecha
                            if (b.posicion.X + b.cuerpo.Width <= (a.cuerpo.X + (b.fuerzaGravedad + b.velocidad) + 10) && b.posicion.Y + b.cuerpo.Height > (a.cuerpo.Y + (b.fuerzaGravedad + b.velocidad)))
                            {
                                b.colisionDerecha = true; 
                                // b is on a's left, so its X is capped at a.Left minus b's width.
                                b.posicion.X = (int)MathHelper.Clamp(b.posicion.X, 0, a.cuerpo.Left - b.cuerpo.Width);
                            }
                        }
                        
                        //Colision superior
                        if (a.colision == Objeto.Colision.Superior || a.colision == Objeto.Colision.Total)
                        {                           
                            // When b's bottom is within fuerzaGravedad + 1 of a's top, b rests on
                            // a. It is then placed above a, raised by its own velocidad as well.
                            if (b.posicion.Y + b.cuerpo.Height <= (a.cuerpo.Y + (b.fuerzaGravedad + 1)) && b.posicion.X + b.cuerpo.Width > a.cuerpo.X)
                            {
                                b.posicion.Y = (int)MathHelper.Clamp(b.posicion.Y, 0, a.cuerpo.Y - b.cuerpo.Height - (b.velocidad));
                                b.colisionSuperior = true;

                                // ida means a's coordinate is increasing, as in Plataforma.mover,
                                // so b is shifted by a's velocidad in the same direction and rides
                                // along.
                                if (a.ida)
                                    if (a.movimiento == Objeto.Movimiento.Vertical)
                                        b.posicion.Y += a.velocidad;
                                    else if (a.movimiento == Objeto.Movimiento.Horizontal)
                                        b.posicion.X += a.velocidad;
                                
                                if (!a.ida)
                                    if (a.movimiento == Objeto.Movimiento.Vertical)
                                        b.posicion.Y -= a.velocidad;
                                    else if (a.movimiento == Objeto.Movimiento.Horizontal)
                                        b.posicion.X -= a.velocidad;
                            }
                        }
                        
                        //Colision inferior
                        if (a.colision == Objeto.Colision.Inferior || a.colision == Objeto.Colision.Total)
                        {
                            // When b's top is at or below a's bottom minus the same
                            // gravity-plus-speed tolerance, b counts as touching a from beneath.
                            if (b.posicion.Y >= (a.cuerpo.Y + (a.cuerpo.Height - (b.fuerzaGravedad + b.velocidad))) && b.posicion.X + b.cuerpo.Width > a.cuerpo.X)
                            {
                                b.posicion.Y = (int)MathHelper.Clamp(b.posicion.Y, (a.cuerpo.Bottom + 10), 0);
                                b.colisionInferior = true;
                            }
                        }                  
                    }
                }
            }         
        }

        /// <summary>
        /// Pixel test between two sprites. It walks the overlap of the two rectangles and reads
        /// each color array in row-major order relative to that array's own rectangle, so each
        /// array must hold Width times Height entries. It returns true at the first pixel where
        /// both alphas are nonzero. If the rectangles do not overlap, top &gt;= bottom or left
        /// &gt;= right, so the loops never run and it returns false.
        /// </summary>
        static bool IntersectPixels(Rectangle rectangleA, Color[] dataA,Rectangle rectangleB, Color[] dataB)
        {
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);
            // For each single pixel in the intersecting rectangle
            for (int y = top; y < bottom; ++y)
            {
                for (int x = left; x < right; ++x)
                {
                    Color colorA = dataA[(x -  rectangleA.Left) + (y -  rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) + (y - rectangleB.Top) * rectangleB.Width];
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        pColision = new Rectangle(x, y, 5, 5);
                        // Then we have a pixel perfect collision, so exit
                        return true;
                    }
                }
            }
            // We found no pixel collision
            return false;
        }
       
        /// <summary>
        /// Objects flagged gravedad fall by fuerzaGravedad each step. A jumping object has it reset
        /// to 0 and does not fall, so its next fall starts slow.
        /// </summary>
        private void aplicarGravedad(List<Objeto> objetos,GameTime tiempo)
        {
            foreach (Objeto a in objetos)
            {
                if (a.gravedad)
                {
                    if (a.estado == Objeto.Estado.Saltando) 
                        a.fuerzaGravedad = 0;
                    
                    // Parses as (estado == Saltando) != true. The speed grows by 1 while it is at
                    // most 8, running 0, 1, ..., 8 and then 9, where it stays, so 9 pixels per
                    // step is the top fall speed.
                    if(a.estado == Objeto.Estado.Saltando != true)
                    { 
                        a.posicion.Y += a.fuerzaGravedad;                   
                        if(a.fuerzaGravedad <= 8)
                            a.fuerzaGravedad += 1;
                    }
                }
            }
        }

        /// <summary>
        /// The last element of objetos is treated as the magnet user: its iman rectangle is the
        /// reach and usandoIman switches the pull on. An empty list never enters the loop, so the
        /// Count - 1 index is never reached.
        /// </summary>
        private void aplicarMagnetismo(List<Objeto> objetos)
        {
            foreach (Objeto a in objetos)
            {
                if (a.tipoObjeto == Objeto.TipoObjeto.Plataforma && a.cuerpo.Intersects(objetos[objetos.Count-1].iman) && objetos[objetos.Count - 1].usandoIman == true)
                {
                    if (a.gravedad)
                    {
                        // An object with gravity is dragged 5 pixels per step toward the user's
                        // body, unless this step's side collision flag blocks that side. Once the
                        // two overlap horizontally, neither branch runs.
                        if (a.cuerpo.Right < objetos[objetos.Count - 1].cuerpo.Left && a.colisionDerecha == false)
                        {
                            a.posicion.X +=5;
                        }else if (a.cuerpo.Left > objetos[objetos.Count - 1].cuerpo.Right && a.colisionIzquierda == false )
                        {
                            a.posicion.X -=5;
                        }
                    }
                    else
                    {
                        // An object without gravity that moves stays put and instead pulls the
                        // user up 5 pixels per step, resetting its fall speed. This stops when the
                        // user's top comes within 10 pixels of the object's bottom, or when
                        // colisionInferior shows the user touching something above.
                        if (a.movimiento != Objeto.Movimiento.Ninguno) {

                            if (a.cuerpo.Bottom + 10 < objetos[objetos.Count - 1].cuerpo.Top && objetos[objetos.Count - 1].colisionInferior == false) {
                                objetos[objetos.Count - 1].posicion.Y -= 5;
                                objetos[objetos.Count - 1].fuerzaGravedad =0;
                            }
                        }
                    }
                }
            }
        }
    }
}
