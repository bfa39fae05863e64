/*
 * Reactive system that plays particle presets: it collects framework entities that gain a
 * PlayParticleSystemPresetCommand and hands each non-null preset to the particle service, which it
 * fetches once at initialization.
 */
using System.Collections.Generic;
using Entitas;
using I2.Loc;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

public class ParticleSystemServiceSystem : ReactiveSystem<FrameworkEntity>, IInitializeSystem {
	private FrameworkContext context;
	private IParticleSystemService service;

	public ParticleSystemServiceSystem(Contexts contexts) : base(contexts.framework) {
		context = contexts.framework;
	}

	public void Initialize() {
		// Fetched here rather than in the constructor, because RegisterParticleSystemServiceSystem
		// sets this component during its own Initialize; that system must be initialized first.
		service = context.particleSystemService.value;
	}

	protected override void Execute(List<FrameworkEntity> entities) {
		foreach (var entity in entities) {
			service.Play(entity.playParticleSystemPresetCommand.preset);
		}
	}

	protected override bool Filter(FrameworkEntity entity) {
		// Checked again at execution time, since the command may be removed, or its preset may be
		// null, between collection and Execute.
		return entity.hasPlayParticleSystemPresetCommand && entity.playParticleSystemPresetCommand.preset != null;
	}

	protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) {
		return context.CreateCollector(FrameworkMatcher.PlayParticleSystemPresetCommand);
	}
}
