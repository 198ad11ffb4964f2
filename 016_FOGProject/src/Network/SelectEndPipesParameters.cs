/*
 * Holds the options passed into and read back from SelectEndPipesAndManholesDialog. Both selection
 * flags start true, matching that dialog's default choice of pipes and manholes.
 */
namespace FOG.Project.Network {
    public class SelectEndPipesParameters {

        public SelectEndPipesParameters() {
            SelectEndPipes = true;
            SelectEndPipeManholes = true;
        }

        public bool CanUsePipeSelection { get; set; }
        public bool UsePipeSelectionOnly { get; set; }
        public bool SelectEndPipes { get; set; }
        public bool SelectEndPipeManholes { get; set; }

    }
}
