/*
 * Holds the project's tag names as string constants, each equal to its own identifier, so code can
 * compare a GameObject's tag against a compiled name instead of a typed literal; a value that
 * differs from the tag manager's entry never matches.
 */
namespace UnityConstants
{
	public static class Tags
	{
		/// <summary>
		/// Untagged through GameController are Unity's built-in tags; the rest come from the
		/// project's own tag list.
		/// </summary>
		public const string Untagged = "Untagged";

		public const string Respawn = "Respawn";

		public const string Finish = "Finish";

		public const string EditorOnly = "EditorOnly";

		public const string MainCamera = "MainCamera";

		public const string Player = "Player";

		public const string GameController = "GameController";

		public const string Enemigo = "Enemigo";

		public const string Back = "Back";

		public const string Disparo = "Disparo";

		public const string Castigador = "Castigador";

		public const string AtaEne = "AtaEne";

		public const string Bullet = "Bullet";

		public const string ground = "ground";

		public const string Obstacle = "Obstacle";

		public const string EndBala = "EndBala";

		public const string GUN1 = "GUN1";

		public const string GUN2 = "GUN2";

		public const string GUN3 = "GUN3";

		public const string GUN4 = "GUN4";

		public const string HeroBullet = "HeroBullet";

		public const string Gema = "Gema";

		public const string Misil = "Misil";

		public const string EndGema = "EndGema";

		public const string DroneAma = "DroneAma";

		public const string DroneNara = "DroneNara";

		public const string Shield = "Shield";

		public const string Bosses = "Bosses";
	}
}
