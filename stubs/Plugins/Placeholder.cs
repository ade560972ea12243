namespace Plugins { class Placeholder {} }
